// The game's own UI pieces: the counting score text, the legendary timeline's pooled pager, the home screen's page dots,
// atlas sprites by name, and the team kit a costume prefab shows when CostumeLoader bakes it.
using System.Collections.Generic;
using System.IO;
using ss;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

namespace Game.Tests
{
    public class UiWidgetsTests : GameTestBase
    {
        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            // Passing false keeps the child's local transform as created, not adjusted to hold a
            // world position.
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        [Fact]
        public void AScoreCountsFromItsStartToItsEndOverTheTimeGiven()
        {
            Text text = new GameObject("TextLevelXp").AddComponent<Text>();
            AnimateScore count = text.gameObject.GetOrAddComponent<AnimateScore>();

            // Counting 10 to 20 over 1 s gives 15 at 0.5 s. A further 0.6 s runs past the end and
            // stops at 20.
            count.StartCount(10, 20, AnimateScore.AnimateType.Incremental, 1f);
            Assert.Equal("10", text.text);
            Engine.Run(0.5f);
            Assert.Equal("15", text.text);
            Engine.Run(0.6f);
            Assert.Equal("20", text.text);

            // A zero duration shows the end value at once.
            count.StartCount(20, 30, AnimateScore.AnimateType.Incremental, 0f);
            Assert.Equal("30", text.text);
        }

        [Fact]
        public void ThePooledPagerKeepsAWindowOfPagesAroundTheCurrentOneActive()
        {
            GameObject root = new GameObject("ScrollView");
            ScrollRect scroll = root.AddComponent<ScrollRect>();
            scroll.content = Child(root, "Content").AddComponent<RectTransform>();
            PooledHorizontalScrollSnap pager = root.AddComponent<PooledHorizontalScrollSnap>();
            List<int> loaded = new List<int>();
            pager.OnItemLoaded += (page, index) => loaded.Add(index);
            List<int> changed = new List<int>();
            pager.OnSelectionPageChangedEvent.AddListener(changed.Add);

            // As UiLegendaryTimeline fills it: 12 tiles, then the selected tile as the start page.
            for (int i = 0; i < 12; i++)
            {
                pager.AddChildEx(0, new GameObject("Tile" + i), false);
            }
            pager.UpdateLayout();
            // Pages 0 to 11 with start page 8 activate two pages on either side, 6 to 10, and load
            // exactly those.
            pager.SetStartPage(8);
            Assert.Equal(8, pager.CurrentPage);
            Assert.Equal(new[] { false, false, false, false, false, false, true, true, true, true, true, false }, Active(pager));
            Assert.Equal(new[] { 6, 7, 8, 9, 10 }, loaded);

            // A push of the scroll rect to the left turns one page; the window follows.
            loaded.Clear();
            // A negative x velocity turns one page to the left, moving to page 9.
            scroll.velocity = Vector2.right * -10000;
            Engine.Step();
            Assert.Equal(9, pager.CurrentPage);
            Assert.Equal(new[] { 9 }, changed);
            // The window moves to 7 to 11, so only page 11 is newly loaded and page 6 is
            // deactivated.
            Assert.Equal(new[] { 11 }, loaded);
            Assert.False(pager.ChildObjects[6].activeSelf);

            // A page beyond the last is ignored, and the current page stays 9.
            pager.ScrollToPage(50);
            Assert.Equal(9, pager.CurrentPage);
        }

        private static bool[] Active(PooledHorizontalScrollSnap pager)
        {
            bool[] active = new bool[pager.ChildObjects.Length];
            for (int i = 0; i < active.Length; i++)
            {
                active[i] = pager.ChildObjects[i].activeSelf;
            }
            return active;
        }

        [Fact]
        public void ThePageDotOfThePageShownIsHighlighted()
        {
            GameObject root = new GameObject("EventTiles");
            HorizontalScrollSnap snap = root.AddComponent<HorizontalScrollSnap>();
            for (int i = 0; i < 3; i++)
            {
                Child(root, "Tile" + i);
            }
            snap.UpdateLayout();
            UiStorePagingScroll dots = root.AddComponent<UiStorePagingScroll>();
            GameObject dotRow = new GameObject("Dots");
            for (int i = 0; i < 3; i++)
            {
                dots._ButtonImage.Add(Child(dotRow, "Dot" + i).AddComponent<Image>());
            }

            snap.GoToScreen(1);
            // The dots take the new page only after a frame.
            Engine.Step();
            Assert.Equal(dots._ColorNotSelected, dots._ButtonImage[0].color);
            Assert.Equal(dots._ColorSelected, dots._ButtonImage[1].color);
            Assert.Equal(dots._ColorNotSelected, dots._ButtonImage[2].color);
        }

        [Fact]
        public void ASpriteIsTakenFromItsAtlasByNameAndAMissingOneLeavesTheImageAsItWas()
        {
            SpAtlas atlas = ScriptableObject.CreateInstance<SpAtlas>();
            foreach (string name in new[] { "IND", "AUS" })
            {
                Sprite sprite = new Sprite();
                sprite.name = name;
                atlas.Sprites.Add(sprite);
            }
            // Registered under the name that SetSprite takes as its second argument.
            AssetRegistry.Register("Atlas_TestTeamLogo", atlas);
            ResourceManager resources = new GameObject("ResourceManager").AddComponent<ResourceManager>();
            Image logo = new GameObject("LogoImg").AddComponent<Image>();

            ResourceManager.pInstance.SetSprite("atlas_cpllogo", "Atlas_TestTeamLogo", "AUS", logo);
            Assert.Same(atlas.Sprites[1], logo.sprite);
            // Neither a sprite missing from the atlas nor a missing atlas changes the image.
            ResourceManager.pInstance.SetSprite("atlas_cpllogo", "Atlas_TestTeamLogo", "NZ", logo);
            ResourceManager.pInstance.SetSprite("atlas_cpllogo", "Atlas_NoSuchAtlas", "IND", logo);
            Assert.Same(atlas.Sprites[1], logo.sprite);
        }

        [Fact]
        public void ABakedKitShowsOnlyTheCharacterTypesCostumeWithTheJerseyTextsAndIsSaved()
        {
            // The costume prefab: one kit per character type and the three shirt texts.
            GameObject prefab = Engine.BuildAsset("ss_costume_12", go =>
            {
                CostumeConfigurator costume = go.AddComponent<CostumeConfigurator>();
                List<CostumeConfigurator.CostumeItem> kits = new List<CostumeConfigurator.CostumeItem>();
                foreach (CharacterVariation.CharacterType type in new[] { CharacterVariation.CharacterType.BATSMAN, CharacterVariation.CharacterType.FIELDER_BOWLER, CharacterVariation.CharacterType.WICKET_KEEPER })
                {
                    kits.Add(new CostumeConfigurator.CostumeItem { _CharacterType = type, _CostumeGO = Child(go, "Kit_" + type) });
                }
                Drive.Set(costume, "_List_Costume", kits);
                Drive.Set(costume, "_FrontText", Child(go, "FrontText").AddComponent<Text>());
                Drive.Set(costume, "_BackText", Child(go, "BackText").AddComponent<Text>());
                Drive.Set(costume, "_BackText2", Child(go, "BackText2").AddComponent<Text>());
            });

            GameObject bakerObject = new GameObject("SSCostumeBaker");
            TextureBaker baker = bakerObject.AddComponent<TextureBaker>();
            baker.RenderRoot = Child(bakerObject, "RenderRoot");
            Camera bakeCamera = Child(bakerObject, "BakeCamera").AddComponent<Camera>();
            Drive.Set(baker, "_BakeCamera", bakeCamera);
            CostumeLoader loader = new GameObject("CostumeLoader").AddComponent<CostumeLoader>();
            Drive.Set(loader, "SSCostumeBaker", baker);
            Engine.Step();

            // The bake places a copy under RenderRoot with only the requested character type's kit
            // active and the three shirt texts filled in.
            loader.StartCoroutine(loader.LoadOrGenerateTextureCorutine("12", CharacterVariation.CharacterType.WICKET_KEEPER,
                prefab.GetComponent<CostumeConfigurator>(), "INDIA", "DHONI", "7"));
            CostumeConfigurator placed = baker.RenderRoot.GetComponentInChildren<CostumeConfigurator>();
            Assert.False(placed.transform.Find("Kit_BATSMAN").gameObject.activeSelf);
            Assert.False(placed.transform.Find("Kit_FIELDER_BOWLER").gameObject.activeSelf);
            Assert.True(placed.transform.Find("Kit_WICKET_KEEPER").gameObject.activeSelf);
            Assert.Equal("INDIA", placed.transform.Find("FrontText").GetComponent<Text>().text);
            Assert.Equal("DHONI", placed.transform.Find("BackText").GetComponent<Text>().text);
            Assert.Equal("7", placed.transform.Find("BackText2").GetComponent<Text>().text);
            // The prefab itself is left as it was.
            Assert.True(prefab.transform.Find("Kit_BATSMAN").gameObject.activeSelf);

            // Two more frames save the file as ss_costume_<id>_<type>.jpg, release the camera's
            // target and remove the placed copy.
            Engine.Step();
            Engine.Step();
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "TeamCostume", "ss_costume_12_WICKET_KEEPER.jpg")));
            Assert.Null(bakeCamera.targetTexture);
            Assert.True(baker.RenderRoot.GetComponentInChildren<CostumeConfigurator>() == null);
        }
    }
}
