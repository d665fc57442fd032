/*
 * Tests the shop's purchase flow by clicking IAPItem buttons and the starter pack, then checking
 * gem and coin totals, PlayerPrefs flags, popups and music state. The constructor resets the
 * static store and online flags and creates the canvas, sound, ads and IAP controller that every
 * test relies on. Dispose restores those statics. Tests that play an effect advance engine time
 * with EngineHost.Run, then check that the effect object is gone.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.AutoWire;

namespace Game.Tests
{
    // The shop's buttons (IAPItem) and the starter pack ask the store through IAPControler, which answers
    // unpaid unless a test says paid; a paid pack is granted.
    public class ShopTests : GameTest
    {
        public ShopTests()
        {
            // The statics persist between tests, so each test starts from an unpaid, online store.
            IAPControler.purchasePaid = false;
            SkeletonIRVExample.online = true;
            Canvas();
            Create<SoundManager>();
            Create<AdsController>();
            Create<IAPControler>();
        }

        public override void Dispose()
        {
            // Resets the flags a test may have changed, so they cannot leak into the next test.
            IAPControler.purchasePaid = false;
            SkeletonIRVExample.online = false;
            base.Dispose();
        }

        static IAPItem Button(IAPType type)
        {
            var item = Create<IAPItem>();
            item.iapType = type;
            return item;
        }

        [Fact]
        public void AGemPackIsGrantedOnlyWhenTheStoreAnswersPaid()
        {
            var shop = Make<IAPInfo>();
            EngineHost.Step();
            var item = Button(IAPType.IAP_45_GEMS);

            // With the store unpaid, the click grants no gems, leaves no buyAnyThing key and shows
            // the error popup.
            item.ButtonClick();
            Assert.Equal(0, GameConstan.GetGem());
            Assert.False(PlayerPrefs.HasKey("buyAnyThing"));
            Assert.True(shop.popupErorrIAP.activeSelf);

            IAPControler.purchasePaid = true;
            item.ButtonClick();
            // The same button, clicked again after the store answers paid, grants
            // GameSetting.iapGem2 gems and sets buyAnyThing to 1.
            Assert.Equal(GameSetting.iapGem2, GameConstan.GetGem());
            Assert.Equal(1, PlayerPrefs.GetInt("buyAnyThing"));
            NoExceptions();
        }

        [Fact]
        public void OfflineNothingIsBoughtEvenIfTheStoreWouldPay()
        {
            // Being offline must outweigh a paying store: only the need-internet popup appears,
            // and both totals stay 0.
            SkeletonIRVExample.online = false;
            IAPControler.purchasePaid = true;

            Button(IAPType.IAP_BUNDLES_1).ButtonClick();

            Assert.NotNull(Popup("PopudNeeddIE"));
            Assert.Equal(0, GameConstan.GetGem());
            Assert.Equal(0, GameConstan.GetCoin());
        }

        // The store id names the pack (gempack1-6) and the multiple (none, x1, x3, x5).
        [Theory]
        [InlineData(IAPType.IAP_25_GEMS, 25)]
        [InlineData(IAPType.IAP_GEM_PACK2, 100)]
        [InlineData(IAPType.IAP_GEM_PACK1_X3, 75)]
        [InlineData(IAPType.IAP_GEM_COMBO3_X5, 1250)]
        public void AGemPackGivesItsGemsTimesItsMultiple(IAPType type, int gems)
        {
            // IAP_GEM_PACK1_X3 expects 75, three times the 25 of IAP_25_GEMS.
            IAPControler.purchasePaid = true;
            Button(type).ButtonClick();
            Assert.Equal(gems, GameConstan.GetGem());
        }

        // In play only the scene's music is there: the pack's effect pauses it and gives it back when it ends.
        [Fact]
        public void AGemPackBoughtInPlayGivesTheMusicBackAfterItsEffect()
        {
            // The clip is assigned while the object is inactive, so it is in place before the
            // object is activated.
            var music = Make<BackgroudMusic>(active: false);
            music.audio.clip = Resources.Load<AudioClip>("Test/Music");
            music.gameObject.SetActive(true);
            Inert<TopBarMap>();
            var effect = Wire(Resources.Load<GameObject>("Test/EffectGem").AddComponent<UIEffectGem>());
            Wire(effect.prefabReward.AddComponent<UIRewardIAP>());
            var handle = Make<UIIAPHandle>(active: false);
            // Private fields on the handle are set through reflection to give it the gem effect
            // prefab and an active effect parent.
            var fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(UIIAPHandle).GetField("prefabEffectGem", fields).SetValue(handle, effect.gameObject);
            ((GameObject)typeof(UIIAPHandle).GetField("parentEffect", fields).GetValue(handle)).SetActive(true);
            UIIAPHandle.Instance = null;
            handle.gameObject.SetActive(true);
            EngineHost.Step();
            Assert.True(music.audio.isPlaying);
            IAPControler.purchasePaid = true;

            Button(IAPType.IAP_25_GEMS).ButtonClick();
            // Two seconds in, the effect is running and the scene music must be paused.
            EngineHost.Run(2f);
            Assert.False(music.audio.isPlaying);
            // Ten more seconds covers the rest of the effect, including its delayed music restore
            // and self-destruction.
            EngineHost.Run(10f);

            Assert.Null(handle.GetComponentInChildren<UIEffectGem>());
            Assert.True(music.audio.isPlaying);
            NoExceptions();
        }

        [Fact]
        public void ABundleIsGrantedByTheGiftBox()
        {
            var handle = Make<UIIAPHandle>(active: false);
            var box = Make<UIEffectHandle>(active: false);
            box.prefabReward.AddComponent<UIRewardIAP>();
            Wire(box.prefabReward.GetComponent<UIRewardIAP>());
            // The gift-box prefab is injected through reflection, as with the gem effect above.
            typeof(UIIAPHandle).GetField("prefabUIEffectHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(handle, box.gameObject);
            UIIAPHandle.Instance = null;
            handle.gameObject.SetActive(true);
            IAPControler.purchasePaid = true;

            Button(IAPType.IAP_BUNDLES_3).ButtonClick();
            // Four seconds lets the gift box grant the bundle and remove itself.
            EngineHost.Run(4f);

            // IAP_BUNDLES_3 is expected to give 10000 coins, 100 gems, 3 NotFire and 6
            // BoostStopTime.
            Assert.Equal(10000, GameConstan.GetCoin());
            Assert.Equal(100, GameConstan.GetGem());
            Assert.Equal(3, GameConstan.GetNumberNotFire());
            Assert.Equal(6, GameConstan.GetNumberBoostStopTime());
            Assert.Null(handle.GetComponentInChildren<UIEffectHandle>());
            NoExceptions();
        }

        [Fact]
        public void TheStarterPackIsBoughtOnce()
        {
            IAPControler.purchasePaid = true;
            StarterPackControler.isScalePopup = true;
            var pack = Make<StarterPackControler>(active: false, parent: Canvas().transform);
            pack.uiEffectHandle = Make<UIEffectHandle>(active: false, parent: pack.transform);
            Wire(pack.uiEffectHandle.prefabReward.AddComponent<UIRewardIAP>());
            pack.gameObject.SetActive(true);
            EngineHost.Step();

            pack.ClickBuy();
            // Five seconds covers the purchase effect and the closing of the pack.
            EngineHost.Run(5f);

            var reward = DataManager.Instance.rewardBuyStarterPack;
            Assert.Equal(reward.coin, GameConstan.GetCoin());
            Assert.Equal(reward.whisk, GameConstan.GetGem());
            Assert.Equal(1, PlayerPrefs.GetInt("is_buy_starter_pack"));
            // A destroyed Unity object compares false, so this checks that the pack removed itself
            // after the purchase.
            Assert.False(pack);
            NoExceptions();

            // A second pack's buy leaves coins unchanged, because is_buy_starter_pack is already
            // set.
            var again = Make<StarterPackControler>();
            again.ClickBuy();
            Assert.Equal(reward.coin, GameConstan.GetCoin());
        }
    }
}
