/*
 * Runs a day-night cycle of dayLong seconds: Update advances currenDayTime, pitches sunAxis one
 * full turn per cycle with a slow yaw drift, and turns the skybox to match. The cycle fraction in
 * currenDayTime_dayLong drives a small dayState machine. Just after 15 percent of the cycle it
 * sets MySingletonClass.Instance.isNight and starts FadeNight, and just after 65 percent it clears
 * isNight and starts FadeDay. Both fades step ambient and sun intensity, ambient sky colour,
 * skybox tint and the water horizon colour of Position.instance's material in 0.01 increments.
 */
using System.Collections;
using UnityEngine;

public class SunController : MonoBehaviour
{
    public enum dayState
    {
        sunrise,
        day,
        sunset,
        night
    }

    public float currenDayTime;

    public Transform sunAxis;

    public Light sun;

    /// <summary>
    /// Length of one full cycle in seconds.
    /// </summary>
    public float dayLong = 600f;

    /// <summary>
    /// Position within the cycle as a fraction in [0, 1).
    /// </summary>
    public float currenDayTime_dayLong;

    private float sunInitialIntensity;

    /// <summary>
    /// True while FadeDay runs, which blocks a second day fade from starting.
    /// </summary>
    public bool isfadeDay;

    /// <summary>
    /// True while FadeNight runs, which blocks a second night fade from starting.
    /// </summary>
    public bool isfadeNight;

    private dayState state;

    public Color currentColor;

    public Color waterColorDay;

    /// <summary>
    /// Accumulates FadeNight's step waits and is never reset here.
    /// </summary>
    public float timer;

    private float startIntensivity;

    public void SetSkyPosition(Vector3 vector)
    {
    }

    public void Start()
    {
        MySingletonClass.Instance.refSuncontroller = this;
        // Start is public, so calling it again restarts the cycle and cancels any running fade.
        StopAllCoroutines();
        currenDayTime = 0f;
        RenderSettings.skybox.SetColor("_Tint", Color.gray);
        RenderSettings.ambientIntensity = 0.55f;
        sun.intensity = RenderSettings.ambientIntensity;
        // An X angle of 90 sets the sun's starting pitch while keeping its current Y and Z.
        sunAxis.rotation = Quaternion.Euler(90f, sunAxis.rotation.eulerAngles.y, sunAxis.rotation.eulerAngles.z);
        Position.instance.GetComponent<Renderer>().sharedMaterial.SetColor("_HorizonColor", waterColorDay);
    }

    private void Update()
    {
        if (currenDayTime > dayLong)
        {
            currenDayTime = 0f;
        }
        // The floor term keeps the fraction within [0, 1); for example, dayLong 600 and
        // currenDayTime 120 give 0.2.
        currenDayTime_dayLong = currenDayTime / dayLong - Mathf.Floor(currenDayTime / dayLong);
        currenDayTime += Time.deltaTime;
        // Below 15 percent and from 67 percent onward, the state is forced to sunset, which arms
        // the night transition.
        if (currenDayTime_dayLong <= 0.15f || currenDayTime_dayLong >= 0.67f)
        {
            state = dayState.sunset;
        }
        else if (currenDayTime_dayLong <= 0.17f)
        {
            // Only the first frame in the 15–17 percent window that finds state sunset starts the
            // night fade; state++ changes the state, so later frames skip it.
            if (state == dayState.sunset && !isfadeNight)
            {
                state++;
                isfadeNight = true;
                MySingletonClass.Instance.isNight = true;
                // With dayLong 600 each fade step waits 600 * 0.15 / 60 = 1.5 s, so the roughly
                // 100 steps take about 150 seconds.
                StartCoroutine(FadeNight(dayLong * 0.15f / 60f));
            }
        }
        else if (currenDayTime_dayLong >= 0.65f)
        {
            // The day fade requires the night state set by the branch above, and it starts inside
            // the 65–67 percent window.
            if (state == dayState.night && !isfadeDay)
            {
                state++;
                isfadeDay = true;
                MySingletonClass.Instance.isNight = false;
                StartCoroutine(FadeDay(dayLong * 0.15f / 60f));
            }
        }
        // Pitch advances 360/dayLong degrees per second, 0.6 with dayLong 600, which makes one
        // full turn per cycle.
        sunAxis.Rotate(360f / dayLong * Time.deltaTime, 60f / dayLong * Time.deltaTime, 0f);

        RenderSettings.skybox.SetFloat("_Rotation", sunAxis.rotation.eulerAngles.y);
    }

    public IEnumerator FadeDay(float step)
    {
        for (float i = 0f; i <= 1f; i += 0.01f)
        {
            // Intensity climbs by 0.01 per step only while it is below 0.55, the daytime value set
            // in Start.
            if (RenderSettings.ambientIntensity < 0.55f)
            {
                RenderSettings.ambientIntensity += 0.01f;
                sun.intensity = RenderSettings.ambientIntensity;
            }
            yield return new WaitForSeconds(step);
            // The horizon lerp uses i*2, so the water reaches waterColorDay halfway through the
            // fade, and Color.Lerp clamps the rest.
            Position.instance.GetComponent<Renderer>().sharedMaterial.SetColor("_HorizonColor", Color.Lerp(Color.black, waterColorDay, i * 2f));
            RenderSettings.ambientSkyColor = Color.Lerp(Color.black + Color.white / 20f, Color.white, i);
            RenderSettings.skybox.SetColor("_Tint", RenderSettings.ambientSkyColor / 2f);
        }
        isfadeDay = false;
    }

    public IEnumerator FadeNight(float step)
    {
        for (float i = 0f; i <= 1f; i += 0.01f)
        {
            // Intensity falls by 0.01 per step to about 0.1, and the sky colour bottoms out at one
            // twentieth of white, so night keeps some light.
            if (RenderSettings.ambientIntensity > 0.1f)
            {
                RenderSettings.ambientIntensity -= 0.01f;
                sun.intensity = RenderSettings.ambientIntensity;
            }
            yield return new WaitForSeconds(step);
            timer += step;
            Position.instance.GetComponent<Renderer>().sharedMaterial.SetColor("_HorizonColor", Color.Lerp(waterColorDay, Color.black, i * 2f));
            RenderSettings.ambientSkyColor = Color.Lerp(Color.white, Color.black + Color.white / 20f, i);
            RenderSettings.skybox.SetColor("_Tint", RenderSettings.ambientSkyColor / 2f);
        }
        isfadeNight = false;
    }
}
