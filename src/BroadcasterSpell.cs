/*
 * Moves the first child toward the main camera, plays a spell effect on it, then brings it back.
 * cardCtrl runs the whole sequence: spellMoveForward moves the child, and halfway through
 * spellShow swaps in an appearance effect and, later, a lasting effect. Both effects are loaded
 * from Resources by a suffix mapped from the value. Effect instances are kept in fields so
 * clearObject can destroy them. count stops new effects after five runs until
 * broadcasterSpellRestart resets it, hides the object and stops its coroutines. The result methods
 * spawn shatter or gem effects and toggle the baoShi and baoshiDun objects.
 */
using System.Collections;
using UnityEngine;

public class BroadcasterSpell : MonoBehaviour
{
    private GameObject spellObject;
    private GameObject spellObjectShow;
    private GameObject shouJiShow;
    /// <summary>
    /// Fixed at five slots, one per child that gameResult decorates.
    /// </summary>
    private GameObject[] shouJiShowPo = new GameObject[5];
    private GameObject shouJiChixu;
    /// <summary>
    /// Raised once per finished spellMoveForward run; the spawn methods only instantiate while it
    /// is below 5, so from the sixth run on only the movement plays.
    /// </summary>
    private int count;
    private bool moveProcess;
    public GameObject baoshiDun;
    public GameObject baoShi;
    private Vector3 necklaceOriScale;

    private void OnEnable()
    {
    }

    void Awake()
    {
        necklaceOriScale = new Vector3(1.5f, 1.5f, 1.5f);
        // Requires a direct child named "X_tiao"; Transform.Find returns null otherwise and this
        // line throws.
        transform.Find("X_tiao").localScale = new Vector3(0.5f, 1f, 1f);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public IEnumerator cardCtrl(int value)
    {
        // Callers that yield on cardCtrl wait for the full sequence: about 0.5s forward, 0.9s
        // inside spellShow, then about 1s idle and returning.
        yield return StartCoroutine(spellMoveForward(transform.GetChild(0).transform, value));

    }

    IEnumerator spellMoveForward(Transform child, int value)
    {
        moveProcess = true;
        Vector3 target = child.forward;
        Vector3 oriPosition = child.localPosition;
        float speed = 0.8f;
        float timer = 0.5f;
        while (timer > 0)
        {
            Transform currentTransform = transform.GetChild(0).transform;
            // The target is 90% of the camera's world position, not the camera itself. It is
            // recomputed every frame, so each step covers 0.8 × deltaTime of the remaining offset,
            // about 1.3% per frame at 60 fps, and the motion slows as it closes in.
            Vector3 cameraNecklaceDir = Camera.main.transform.position * 0.9f - currentTransform.position;
            timer -= Time.deltaTime;
            transform.GetChild(0).transform.position += cameraNecklaceDir * Time.deltaTime * speed;
            yield return 0;
        }

        // timer is slightly below zero here, so the second loop spends about 0.5s idle and then
        // about 0.5s moving back.
        yield return StartCoroutine(spellShow(value));

        // The return pass subtracts an offset recomputed from the current position, so it only
        // roughly undoes the forward motion.
        while (timer > -1)
        {
            timer -= Time.deltaTime;
            if (timer < -0.5f)
            {
                Transform currentTransform = transform.GetChild(0).transform;
                Vector3 cameraNecklaceDir = Camera.main.transform.position * 0.9f - currentTransform.position;
                transform.GetChild(0).transform.position -= cameraNecklaceDir * Time.deltaTime * speed;
            }
            yield return 0;
        }
        // Snapping to the saved local position removes whatever drift the approximate return left
        // behind.
        child.localPosition = oriPosition;

        moveProcess = false;
        count++;
    }

    IEnumerator spellShow(int value)
    {
        // Both resource paths end with the same mapped suffix, so the appearance and lasting
        // effects always match the value.
        string finalValue = Tool.numberMapping(value);
        string finalValueConsistent = "Spell/Xialnglian/Chixuxianshi/FX_XLliuguang_" + finalValue;
        string finalValueShow = "Spell/Xialnglian/Chuxian/FX_XLmingwenchuxian_" + finalValue;
        // Removes the previous run's effects first, so at most one pair is attached to the child
        // at a time.
        DestroyImmediate(spellObjectShow);
        DestroyImmediate(spellObject);
        Debug.Log("destroy");
        FBXShowShow(value, finalValueShow);
        // The appearance effect is not removed when the lasting one spawns; both stay until the
        // next spellShow or clearObject.
        yield return new WaitForSeconds(0.9f);
        FBXShowChiXu(value, finalValueConsistent);
    }

    private void FBXShowChiXu(int value, string path)
    {
        // Uses the same placement as FBXShowShow: a small local offset, zero rotation and scale
        // 1.5 under child 0.
        if (count < 5)
        {
            spellObject = Instantiate(Resources.Load(path)) as GameObject;
            spellObject.transform.SetParent(gameObject.transform.GetChild(0));
            spellObject.transform.localPosition = new Vector3(0f, 0.035f, 0.01f);
            spellObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            spellObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

    }

    private void FBXShowShow(int value, string path)
    {
        if (count < 5)
        {
            spellObjectShow = Instantiate(Resources.Load(path)) as GameObject;
            spellObjectShow.transform.SetParent(gameObject.transform.GetChild(0));
            spellObjectShow.transform.localPosition = new Vector3(0f, 0.035f, 0.01f);
            spellObjectShow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            spellObjectShow.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

    }

    /// <summary>
    /// 获取咒术的位置
    /// </summary>
    public Vector3 getPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// Spawns a shatter effect on each of the first five children, so there must be at least five;
    /// each is kept in shouJiShowPo, so clearObject destroys all five.
    /// </summary>
    public void gameResult()
    {
        string path = "ShouJi/FX_Shoujidun_posui";
        for (int i = 0; i < 5; i++)
        {
            shouJiShowPo[i] = Instantiate(Resources.Load(path)) as GameObject;
            shouJiShowPo[i].transform.SetParent(gameObject.transform.GetChild(i));
            shouJiShowPo[i].transform.localPosition = new Vector3(0f, 0.05f, 0f);
            shouJiShowPo[i].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            shouJiShowPo[i].transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        }
    }

    public void broascasterLoseShow()
    {
        string path = "ShouJi/gem_ps";
        // The gem effect sits at this object's local origin with the prefab's own scale; baoShi
        // stays hidden until broadcasterSpellRestart reactivates it.
        shouJiShow = Instantiate(Resources.Load(path)) as GameObject;
        shouJiShow.transform.SetParent(gameObject.transform);
        shouJiShow.transform.localPosition = Vector3.zero;
        shouJiShow.transform.localEulerAngles = Vector3.zero;
        baoShi.SetActive(false);
    }

    public void broascasterWinShow()
    {

    }

    public void broadcasterShowDun()
    {
        baoshiDun.SetActive(true);
    }

    public void broadcasterShowResult()
    {
        // Only the exact strings "win" and "lose" trigger a display; any other victory value shows
        // nothing.
        string result = GameStepsCtrl.getGameStepsCtrl().currSelfRank.victory;
        if (result == "win")
        {
            broascasterLoseShow();
        }
        else if (result == "lose")
        {
            broascasterWinShow();
        }
    }

    public void broadcasterSpellRestart()
    {
        // Effects are destroyed before the counters reset; resetting count to zero lets the next
        // runs spawn effects again.
        clearObject();
        count = 0;
        moveProcess = false;
        baoShi.SetActive(true);
        baoshiDun.SetActive(false);
        gameObject.SetActive(false);
        StopAllCoroutines();
    }

    public void clearObject()
    {
        // Destroyed references stay in the fields, and Unity's equality treats them as null
        // afterwards.
        DestroyImmediate(spellObject);
        DestroyImmediate(spellObjectShow);
        DestroyImmediate(shouJiShow);
        for (int i = 0; i < shouJiShowPo.Length; i++)
        {
            DestroyImmediate(shouJiShowPo[i]);
        }
        DestroyImmediate(shouJiChixu);
    }

}
