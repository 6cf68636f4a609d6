/*
 * A behaviour holding one static flag, isCaught, which starts false.
 */
using UnityEngine;

public class CharterScript : MonoBehaviour {

    public static bool isCaught;
}
