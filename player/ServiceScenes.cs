// The smaller services' part of the scenes: the stadium's ad boards and crowd, the 2D canvas that loads the headset, the sounds the
// SoundManager plays by name, and the editor's "add a script to the open scene" for the game's own test scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The ad ids of AdvertsData.json, one board each around the ground.</summary>
        private static readonly string[] AdBoards = { "AD_BOARD_1", "AD_BOARD_2" };

        /// <summary>A stadium's ad boards: each a renderer whose AdTextureLoader puts its ad's image from the game server on it.</summary>
        private static void BuildAdBoards(GameObject stadium)
        {
            foreach (string ad in AdBoards)
            {
                GameObject board = Child(stadium, ad);
                board.AddComponent<MeshRenderer>();
                Set(board.AddComponent<AdTextureLoader>(), "advertId", ad);
            }
        }

        /// <summary>The stadium's crowd: stands of sprites that CrowdAnimManager swaps to the cheering crowd on a four or six.</summary>
        private static void BuildCrowd(GameObject stadium)
        {
            GameObject crowd = Child(stadium, "Crowd");
            foreach (string stand in new[] { "StandNorth", "StandSouth" })
            {
                Child(crowd, stand).AddComponent<SpriteRenderer>();
            }
            crowd.AddComponent<CrowdAnimManager>();
        }

        /// <summary>
        /// The match's screen effects: VFXManager with a four and a six effect (each a VFXHandler on its animator), which
        /// VFXEventsReceiver plays on the match's four and six events.
        /// </summary>
        private static void BuildMatchVfx(GameObject game)
        {
            GameObject vfx = Child(game, "VFX");
            vfx.AddComponent<Canvas>();
            Set(vfx.AddComponent<VFXManager>(), "_vFXScreensPrefabList", new[] { VFXManager.VFX_E.Four, VFXManager.VFX_E.Six }
                .Select(effect => Engine.BuildAsset("Vfx" + effect, go =>
                {
                    go.SetActive(false);
                    go.AddComponent<Animator>();
                    go.AddComponent<VFXHandler>().trigger = effect;
                })).ToList());
            vfx.AddComponent<VFXEventsReceiver>();
        }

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

        /// <summary>
        /// The sounds the code plays by name: a blank clip named after each UI sound and effect (a scene without art has
        /// no audio), in the runtime sound list that SoundManager loads.
        /// </summary>
        private static void FillSoundList(SoundManagerRuntime sounds)
        {
            foreach (SoundManager.UISOUND name in Enum.GetValues(typeof(SoundManager.UISOUND)))
            {
                sounds._UISoundSoundContainerList.Add(new SoundManager.SoundContainer_UISOUND(name, new AudioClip { name = name.ToString() }));
            }
            foreach (SoundManager.SFX name in Enum.GetValues(typeof(SoundManager.SFX)))
            {
                SoundManager.SoundContainer_SFX sfx = new SoundManager.SoundContainer_SFX { SoundName = name };
                Set(sfx, "_Clip", new[] { new AudioClip { name = name.ToString() } });
                sounds._SfxList.Add(sfx);
            }
        }

        /// <summary>
        /// What a developer does in the editor: drops one of the game's scripts (by class name) onto a new object in the
        /// active scene, with what its fields name (the test scripts' timer, button label, animated objects). False when
        /// the game has no such script.
        /// </summary>
        public static bool AddToScene(string typeName)
        {
            Type type = typeof(VRManager).Assembly.GetTypes()
                .FirstOrDefault(t => (t.Name == typeName || t.FullName == typeName) && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null)
            {
                return false;
            }
            GameObject prefab = Engine.BuildAsset(type.Name, go =>
            {
                if (type == typeof(SSTimerTest))
                {
                    SSTimer timer = go.AddComponent<SSTimer>();
                    timer._Presist = true;
                    timer._DurationInSec = 10;
                    SSTimerTest test = go.AddComponent<SSTimerTest>();
                    test.timer = timer;
                    test._DurationInSecs = 10;
                    test._Presistant = true;
                    Child(test.timerTestButton.gameObject, "Text").AddComponent<Text>();
                }
                else if (type == typeof(temp))
                {
                    temp t = go.AddComponent<temp>();
                    foreach (GameObject animated in new[] { go, t._tempObj, t._tempObj2, t._filederEndPosObj })
                    {
                        animated.AddComponent<Animator>();
                    }
                }
                else if (type == typeof(CrowdTest))
                {
                    // The crowd sheet's sprite renderer, two by two cells played in a loop.
                    go.AddComponent<SpriteRenderer>();
                    CrowdTest crowd = go.AddComponent<CrowdTest>();
                    crowd.row = crowd.col = 2;
                    crowd.animationVariationList = new[] { new CrowdTest.AnimationVariation { cellSequence = new[] { 0, 1, 2, 3 } } };
                }
                else
                {
                    go.AddComponent(type);
                }
            });
            UnityEngine.Object.Instantiate(prefab).name = type.Name;
            return true;
        }
    }
}
