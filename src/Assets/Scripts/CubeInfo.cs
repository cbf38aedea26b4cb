/*
 * Per-cube data plus a sink-and-remove animation. Once StartDestroyAnimation sets the flag, Update
 * lowers the cube 3 units per second, and after 2 units (about 0.67 s) it either hands the cube to
 * the level generator's DestroyCube or, for the start element, just deactivates it. ResetGrans
 * turns the four gran objects and the top sprite back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeInfo : MonoBehaviour
{
    public SpriteRenderer spr_top;
    public List<GameObject> bonus_cristals;
    public GameObject bonus_shadow;
    public GameObject gran_1;
    public GameObject gran_2;
    public GameObject gran_3;
    public GameObject gran_4;
    public bool isRightDir;

    public bool isStartElement = false;

    [HideInInspector]
    public bool isBuffer = false;
    [HideInInspector]
    public Transform tr;
    [HideInInspector]
    public Vector3 pos;

    public bool isDestroiyAnim = false;
    public float yPosAnim = 0f;
    // Use this for initialization
    void Awake()
    {
        tr = transform;
    }

    void Update()
    {

        if (isDestroiyAnim)
        {
            tr.position -= new Vector3(0f, Time.deltaTime * 3f, 0f);
            yPosAnim += Time.deltaTime * 3f;
            if (yPosAnim > 2f)
            {
                // Start elements are never handed to DestroyCube. yPosAnim is not reset here, so
                // it stays above 2 until something else clears it.
                if (!isStartElement)
                {
                    GeneratorLevel.GetInstance().DestroyCube(this);
                }
                else
                {
                    
                    gameObject.SetActive(false);
                    isDestroiyAnim = false;
                }
            }
        }
    }

    public void StartDestroyAnimation()
    {
        isDestroiyAnim = true;
    }

    public void ResetGrans()
    {
        gran_1.SetActive(true);
        gran_2.SetActive(true);
        gran_3.SetActive(true);
        gran_4.SetActive(true);

        spr_top.enabled = true;
    }
}
