/*
 * Samples the frame rate in a loop started from Start and draws a summary in the top-left corner
 * on every GUI pass. While the time scale is not 1, the summary reads Pause.
 */
using UnityEngine;
using System.Collections;

public class FPSDisplay : MonoBehaviour {
    float count;
    float maxFPS = 0;
    float minFPS = 0;
    float averageFPS = 0;

    private string label = string.Empty;

    IEnumerator Start() {
        GUI.depth = 2;
        while (true) {
            if (Time.timeScale == 1f) {
                yield return new WaitForSeconds(0.1f);
                // Instantaneous rate from the last frame's length: a deltaTime of 0.02 gives 50.
                count = 1 / Time.deltaTime;
                // Zero means no sample yet, so the first sample sets the minimum instead of Min
                // keeping 0.
                if (minFPS == 0)
                {
                    minFPS = count;
                }
                minFPS = Mathf.Min(minFPS, count);
                maxFPS = Mathf.Max(maxFPS, count);

                // The midpoint of the extremes, not a mean of the samples: a min of 40 and a max
                // of 60 give 50.
                averageFPS = (minFPS + maxFPS) / 2;
                
                label = " avFPS " + averageFPS
                    + " minFPS " + minFPS 
                    + " maxFPS " + maxFPS 
                    +  " FPS :" + Mathf.Round(count)
                    + " time " + Time.timeSinceLevelLoad 
                    + " qual "
                    + QualitySettings.GetQualityLevel().ToString();
				
            } else {
                label = "Pause";
            }
            yield return new WaitForSeconds(0.5f);
        }       
    }

    void OnGUI() {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 50;
        style.normal.textColor = Color.white;
        Rect rect = new Rect(10, 10, w, h * 2 / 100);
        GUI.Label(rect, label, style);
    }
}
