/*
 * Moves this object toward a screen point read from a JSON detection result. testSphereTest maps
 * the JSON onto a FaceInfo, holds it in a queue for two seconds and adjusts mpy using ley and rey.
 * It then converts the mpx, mpy point to a world position half a unit in front of the main camera
 * and starts a coroutine that moves the object there at 2 units per second, stopping any earlier
 * move. gameObjectBling pulses the alpha of a child mesh under a BroadcasterSpell component until
 * detectSuccess becomes true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;

public class SphereMapping : MonoBehaviour
{

    public Vector2 position = new Vector2(1.0f, 1.0f);
    public float R = 1.35f;
    private Vector3 testPosition;
    public FaceInfo faceInfo;
    private bool detectSuccess;
    /// <summary>
    /// Each result stays in detecQue for two seconds, until getInfoQueue dequeues it.
    /// </summary>
    private Queue<FaceInfo> detecQue;
    private Coroutine moveCoroutine;

    // Use this for initialization
    void Start()
    {
        detectSuccess = false;
        faceInfo = new FaceInfo();
        detecQue = new Queue<FaceInfo>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public class FaceInfo
    {
        public double lex;
        public double rey;
        public double mpy;
        public double rex;
        public double mpx;
        public double ley;
        public int[] bounds = new int[2];
        public int[] size = new int[2];
    }

    // wait 2s and drop the oldest queued entry
    IEnumerator getInfoQueue()
    {
        yield return new WaitForSeconds(2.0f);
        // Each call to testSphereTest enqueues once and starts one of these coroutines, so every
        // dequeue matches an earlier enqueue.
        detecQue.Dequeue();
    }


    public void testSphereTest(JsonData result)
    {
        // JsonMapper fills FaceInfo's public fields by matching JSON keys to field names; keys
        // absent from the JSON leave the field defaults.
        faceInfo = LitJson.JsonMapper.ToObject<SphereMapping.FaceInfo>(result.ToJson());

        detecQue.Enqueue(faceInfo);
        StartCoroutine(getInfoQueue());
        Debug.Log("testSphereTest + result: "+ result.ToString());
        try
        {
            // mpy is lowered by its distance from the average of ley and rey: with mpy 300, ley
            // 200 and rey 220, the average is 210 and mpy becomes 300 - 90 = 210.
            faceInfo.mpy = faceInfo.mpy - Mathf.Abs((float)(faceInfo.mpy - (faceInfo.ley + faceInfo.rey) / 2));
            double x1 = double.Parse(faceInfo.size[0].ToString());
            double y1 = double.Parse(faceInfo.size[1].ToString());
            double x3 = double.Parse(faceInfo.bounds[0].ToString());

            double my = 0.5 * x3 / y1;

            //镜面，自拍
            Vector3 screenPosition = new Vector3((float)faceInfo.mpx,
                (float)faceInfo.mpy, 0.5f);

            // ScreenToWorldPoint reads x and y as pixel coordinates and z as the distance in front
            // of the camera, so the target lies 0.5 units from it.
            Vector3 position = Camera.main.ScreenToWorldPoint(screenPosition);

            if (moveCoroutine != null)
            {
                StopCoroutine(moveCoroutine);
            }
            moveCoroutine = StartCoroutine(moveToTarget(position));

            detectSuccess = true;
        }

        catch (Exception e)
        {
            Debug.Log("error: " + e);
            Debug.Log("testSphereTest + result: " + "error");
        }
    }


    public IEnumerator moveToTarget(Vector3 target)
    {
        // MoveTowards reaches the exact target, so the loop ends; a new result stops this
        // coroutine before it starts one toward its own target.
        while (transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, 2.0f * Time.deltaTime);
            yield return 0;
        }
        yield return 0;
    }

    public void detecFail()
    {
        detectSuccess = false;
    }

    /// <summary>
    /// Runs only while detectSuccess is false, then sets full alpha. The colour is read once at the
    /// start, so the RGB stays at that starting value throughout.
    /// </summary>
    IEnumerator gameObjectBling() {
        Color colorTem = this.GetComponent<BroadcasterSpell>().baoShi.GetComponentInChildren<MeshRenderer>().material.color;

        while (!detectSuccess)
        {
            // The alpha climbs from 0 to 1 each second since the level loaded.
            this.GetComponent<BroadcasterSpell>().baoShi.GetComponentInChildren<MeshRenderer>().material.color = new Color(colorTem.r,colorTem.g,colorTem.b, Time.timeSinceLevelLoad % 1.0f);
            yield return 0;
        }
        this.GetComponent<BroadcasterSpell>().baoShi.GetComponentInChildren<MeshRenderer>().material.color = new Color(colorTem.r, colorTem.g, colorTem.b, 1.0f);

        yield return 0;
    }
}
