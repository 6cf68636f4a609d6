/*
 * A behaviour holding one static flag, isGamePaused, which starts false.
 */
using UnityEngine;

public class TimeController : MonoBehaviour {

    public static bool isGamePaused;
}
