/*
 * Holds one public integer, HelpTipe, set on a scene object.
 */
using UnityEngine;

public class HelpsTypes : MonoBehaviour
{

    public int HelpTipe;
}
