// The smaller services' part of the scenes: the stadium's ad boards, the 2D canvas that loads the headset, the sounds the
// SoundManager plays by name, and the editor's "add a script to the open scene" for the game's own test scripts.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// VRManager's 2D canvas, shown while the headset is not loaded: the title and the button that loads Daydream
        /// (VRManager.LoadVR), wired as the scene wires it.
        /// </summary>
        private static void BuildVrCanvas(GameObject rig, VRManager vr)
        {
            GameObject canvas = Child(rig, "Canvas2D");
            canvas.AddComponent<Canvas>();
            Set(vr, "canvas", canvas);
            Set(vr, "titileImage", Child(canvas, "Title").AddComponent<Image>());
            GameObject button = Child(canvas, "VrConvert");
            button.AddComponent<Image>();
            Set(vr, "vrConvertText", button.AddComponent<Button>());
            vr.vrConvertText.onClick.AddListener(vr.LoadVR);
        }
    }
}
