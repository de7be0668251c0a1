/*
 * Asset holding one GamepadStyleData per supported style, which GamepadStyleHandler.ApplyStyleData
 * picks from by GamepadStyle.
 */
using UnityEngine;

namespace ZendaNor.InputVisualizer.Visuals
{
    [CreateAssetMenu(fileName = "AllGamepadStyles", menuName = "Scriptable Objects/AllGamepadStyles")]
    public class AllGamepadStyles : ScriptableObject
    {
        public GamepadStyleData Xbox;
        public GamepadStyleData PlayStation;
        public GamepadStyleData Switch;

        public GamepadStyleData Generic;
    }
}
