/*
 * Star prop type with no behavior beyond the Prop base class.
 */
using UnityEngine;

public class Star : Prop
{

}
