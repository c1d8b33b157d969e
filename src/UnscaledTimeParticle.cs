/*
 * Advances the attached particle system by unscaled frame time each frame, so it keeps moving when
 * Time.timeScale is zero.
 */
using UnityEngine;




public class UnscaledTimeParticle : MonoBehaviour {


    // Update is called once per frame
    void Update()
    {
        particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
    }
}
