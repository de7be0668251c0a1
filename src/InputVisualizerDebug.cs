using UnityEngine;

namespace ZendaNor.InputVisualizer
{
    /// <summary>
    /// Log of the input visualizer, written to the engine's console.
    /// </summary>
    public static class InputVisualizerDebug
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
