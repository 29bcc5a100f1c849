/*
 * Empty marker that PropController finds and reparents under a random column.
 */
using UnityEngine;

public class PropGroup : MonoBehaviour
{
    void Start()
    {

    }
}
