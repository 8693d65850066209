// Stand-in for the Unity engine, the host's part only: the example and the tests use it to run
// frames on a simulated clock, press a key for one frame and clear the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const double FrameTime = 1.0 / 60;
        internal static double time;

        // Runs the frames of a span of simulated time, one frame at the least. In each frame: Start
        // once for each live script that has not started, Update for each live script, then the
        // due Invoke and coroutine timers.
        public static void RunFrames(float seconds = 0)
        {
            for (int frame = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-6)); frame > 0; frame--)
            {
                time += FrameTime;
                for (var starting = Live().Where(s => !s.started).ToList(); starting.Count > 0; starting = Live().Where(s => !s.started).ToList())
                {
                    foreach (MonoBehaviour script in starting.Where(s => s.live && !s.started))
                    {
                        script.started = true;
                        script.Call(script.Method("Start"), null);
                    }
                }
                foreach (MonoBehaviour script in Live().Where(s => s.started).ToList())
                {
                    if (script.live) script.Call(script.Method("Update"), null);
                }
                foreach (MonoBehaviour script in Scripts().ToList()) script.RunTimers();
                Input.keysDown.Clear();
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
            RunFrames();
        }

        // Ends the scene as a quit does: saves PlayerPrefs and destroys every object, so that the
        // next scene starts as after a restart.
        public static void Clear()
        {
            PlayerPrefs.Save();
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(root);
            PlayerPrefs.Reload();
            Input.keysDown.Clear();
        }

        // Calls OnEnable on each script of the object's tree that has become live, and OnDisable on
        // each that no longer is; a deactivated object's coroutines stop.
        internal static void Refresh(GameObject root)
        {
            foreach (MonoBehaviour script in root.Tree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                bool live = script.enabled && script.gameObject.activeInHierarchy;
                if (!script.gameObject.activeInHierarchy) script.routines.Clear();
                if (live == script.live) continue;
                script.live = live;
                script.Call(script.Method(live ? "OnEnable" : "OnDisable"), null);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts() => GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>());
        static IEnumerable<MonoBehaviour> Live() => Scripts().Where(s => s.live);
    }
}
