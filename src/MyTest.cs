/*
 * The constructor argument sets capacity only, so the logged Count is 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyTest : MonoBehaviour
{

    List<int> testList;

    // Use this for initialization
    void Awake()
    {
        testList = new List<int>(10);
        Debug.Log("Count: " + testList.Count);
    }

}
