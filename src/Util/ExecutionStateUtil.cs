/*
 * Keeps the system from sleeping while work runs and lets it sleep again afterwards, using
 * SetThreadExecutionState. The call is made only on Win32NT platforms; elsewhere both methods
 * return without touching kernel32.
 */
using System;
using System.Runtime.InteropServices;

namespace EapConverter.Util
{
    /// <summary>
    /// スリープ抑止（Windows の SetThreadExecutionState、API の無い環境では何もしない）
    /// </summary>
    public static class ExecutionStateUtil
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        /// <summary>
        /// スリープ抑止
        /// </summary>
        public static void DisableSuspend()
        {
            SetState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
        }

        /// <summary>
        /// スリープ抑止解除
        /// </summary>
        public static void EnableSuspend()
        {
            // ES_CONTINUOUS on its own clears the earlier system-required flag and restores normal
            // sleep.
            SetState(ES_CONTINUOUS);
        }

        private static void SetState(uint esFlags)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // The previous state that the call returns is ignored.
                SetThreadExecutionState(esFlags);
            }
        }
    }
}
