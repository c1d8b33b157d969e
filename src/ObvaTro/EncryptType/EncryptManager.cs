/*
 * Holds a time-based key that a single scene object keeps replacing, plus the response to detected
 * cheating. Each frame, Update calls UpdateKey, which sets the key to the current DateTime ticks
 * once keyUpdateInterval seconds of real time have passed. This happens whether or not detection
 * is on. StartDetecting records an optional callback, sets the flag and zeroes the timer.
 * OnDetectedCheating then runs that callback, or quits if none is set.
 */
using UnityEngine;

namespace ObvaTro.EncryptType
{
    public class EncryptManager
        : MonoSingleton<EncryptManager>
    {
        public static System.Action onDetectedCheating { get; private set; }
        public bool quitOnCheatDetected = true;

        /// <summary>
        /// A registered callback always wins over quitting. IsInstantiated is checked first so that
        /// reading the flag never creates a singleton.
        /// </summary>
        public static void OnDetectedCheating() {
            if( onDetectedCheating != null ) {
                onDetectedCheating();
            }
            else if( IsInstantiated && Instance.quitOnCheatDetected ) {
                Application.Quit();
            }
        }

        private static bool isDetecting = false;
        public static bool IsDetecting { get { return isDetecting; } }
        
        /// <summary>
        /// Seeded when the class is first initialized, so Key has a value before any Update runs.
        /// </summary>
        private static long curKey = System.DateTime.Now.Ticks;
        public static long Key { get { return curKey; } }

        // call this first
        public static void StartDetecting( System.Action actionDetected = null ) {
            if( actionDetected != null ) {
                onDetectedCheating = actionDetected;
            }
            else {
                Instance.quitOnCheatDetected = true;
            }
            isDetecting = true;
            Instance.nextUpdateTime = 0;
        }

        public static void StopDetecting() {
            isDetecting = false;
        }

        public bool autoStartDetecting = false;

        public const float MIN_INTERVAL = 0.02f;
        public const float MAX_INTERVAL = 1.0f;
        public const float DEFAULT_INTERVAL = 0.02f;
        
        [Range( MIN_INTERVAL, MAX_INTERVAL )]
        public float keyUpdateInterval  = DEFAULT_INTERVAL;
        public static float KeyUpdateInterval {
            get { return Instance.keyUpdateInterval; }
            // Clamps to the range 0.02 to 1.0, so for example 5 becomes 1.0.
            set { Instance.keyUpdateInterval = Mathf.Clamp( value, MIN_INTERVAL, MAX_INTERVAL ); }
        }
        
        private float nextUpdateTime = 0;
        private void UpdateKey() {
            // Real time is used so that the time scale does not affect it. For example, with an
            // interval of 0.02 at time 10.00, the key changes and the next change waits until
            // after 10.02.
            if( nextUpdateTime < Time.realtimeSinceStartup ) {
                nextUpdateTime = Time.realtimeSinceStartup + keyUpdateInterval;
                curKey = System.DateTime.Now.Ticks;
            }            
        }

        private void Start() {
            if( autoStartDetecting ) {
                StartDetecting();
            }
        }

        private void Update() {
            UpdateKey();
        }
    }
}
