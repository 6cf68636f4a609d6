/*
 * Scales coordinates laid out for an 800x480 reference screen to the current screen size.
 */
using UnityEngine;


    public class Utils
    {
        public static float getX(float valX)
        {
            // For example, 400 on a 1600-pixel-wide screen gives 400/800*100 = 50, then
            // 50/100*1600 = 800; percX and percY use the same formulas.
            float valx = (valX / 800) * 100;
            return (valx / 100) * Screen.width;
        }
        public static float getY(float valY)
        {
            float valy = (valY / 480) * 100;
            return (valy / 100) * Screen.height;
        }
        public bool isBackKeyPressed()
        {
            return Input.GetKeyDown(KeyCode.Escape);
        }
        public static float percX(float valX)
        {
            float valx = (valX / 800) * 100;
            return (valx / 100) * Screen.width;
        }

        public static float percY(float valY)
        {
            float valy = (valY / 480) * 100;
            return (valy / 100) * Screen.height;
        }
    }
