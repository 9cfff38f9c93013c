/*
 * Plays the quick-game hint. Action starts four looping iTween moves that push left, right, up and
 * down outward along their own axes and back again. SetTeachTouch shows or hides the finger and
 * new-user objects together.
 */
using System.Collections;
using UnityEngine;

public class QuickGameAni : MonoBehaviour
{

    public GameObject left;
    public GameObject right;

    public GameObject up;
    public GameObject down;

    public GameObject bg;

    public GameObject finger;

    public GameObject newUser;

    /// <summary>
    /// These are the seconds each leg of a move takes and the local distance each object travels.
    /// </summary>
    private float time = 0.6f;
    private float pos = 90;

    /// <summary>
    /// 快速游戏动画
    /// </summary>
    public void Action()
    {
        Hashtable hash = new Hashtable();
        hash.Add("easetype", iTween.EaseType.easeInOutQuad);
        hash.Add("islocal", true);
        hash.Add("time", time);
        hash.Add("loopType", "pingpong");


        // MoveTo sets an absolute local position, so left travels to (-90, 0, 0) and ping-pongs
        // back to where it started.
        hash.Add("x", -pos);
        hash.Add("y", 0);
        hash.Add("z", 0);
        iTween.MoveTo(left, hash);

        // Each object gets its own table because its target coordinates differ.
        Hashtable hash1 = new Hashtable();
        hash1.Add("easetype", iTween.EaseType.easeInOutQuad);
        hash1.Add("islocal", true);
        hash1.Add("time", time);
        hash1.Add("loopType", "pingpong");

        hash1.Add("x", pos);
        hash1.Add("y", 0);
        hash1.Add("z", 0);
        iTween.MoveTo(right, hash1);

        Hashtable hash2 = new Hashtable();
        hash2.Add("easetype", iTween.EaseType.easeInOutQuad);
        hash2.Add("islocal", true);
        hash2.Add("time", time);
        hash2.Add("loopType", "pingpong");

        hash2.Add("x", 0);
        hash2.Add("y", pos);
        hash2.Add("z", 0);
        iTween.MoveTo(up, hash2);

        Hashtable hash3 = new Hashtable();
        hash3.Add("easetype", iTween.EaseType.easeInOutQuad);
        hash3.Add("islocal", true);
        hash3.Add("time", time);
        hash3.Add("loopType", "pingpong");

        hash3.Add("x", 0);
        hash3.Add("y", -pos);
        hash3.Add("z", 0);
        iTween.MoveTo(down, hash3);
    }

    public void SetTeachTouch(bool isNew)
    {
        finger.SetActive(isNew);
        newUser.SetActive(isNew);
    }
}
