/*
 * Mutable value type pairing an integer id with a float time.
 */
using UnityEngine;
using System.Xml.Serialization;

public struct IdData
{
    public int id;
    public float time;
}
