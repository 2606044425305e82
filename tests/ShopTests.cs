/*
 * Exercises the shop window through the game host. One test opens the shop from the home screen,
 * previews and buys a weapon, switches between owned weapons, changes to the hook tab, goes home,
 * and reloads to check the equipped weapon persisted. The other checks that an unaffordable hook
 * is refused and nothing is bought. Helpers read the shop's scroll views, the store scene's model
 * anchor, the balance window, and the weaponSkin and hookSkin saves.
 */
using System.Collections.Generic;
using System.Linq;
using Helper;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ShopListsPreviewsBuysEquipsAndGoesHome()
    {
        using var game = GameRun.AtHome();
        game.Do("click ShopBtn", "wait 1");
        Assert.True(game.Host.IsOpen(WindowType.ShopWindow));
        // Prices of the four weapon tiles in order; the first is free and already in use.
        Assert.Equal(new[] { "0", "500", "800", "1200" }, Tiles("WeaponScrollView").Select(t => t.FindChildByName("CoinText").GetComponent<Text>().text));
        Assert.True(Shows(Tiles("WeaponScrollView")[0], "Using"));
        Assert.Equal("Weapon0(Clone)", Model());

        // Clicking a tile only previews its model; nothing is bought yet.
        game.Do("click Item(Clone) 3", "wait 1");
        Assert.Equal("Weapon2(Clone)", Model());

        game.Do("click Bottom", "wait 1");
        Assert.Equal("-500", game.Text("NeedCoinText"));
        game.Do("click PurchaseBtn", "wait 1");
        Assert.False(game.Host.IsOpen(WindowType.PurchaseWindow));
        // The 500 charge takes the starting balance of 500 down to 0, both on screen and in the
        // save. The tile priced 500 is now in use, and the first tile offers ClickToUse.
        Assert.Equal("0", Balance());
        Assert.Equal(0, game.Save<GameData>("gameData").coin);
        Assert.True(Shows(Tiles("WeaponScrollView")[1], "Using"));
        Assert.True(Shows(Tiles("WeaponScrollView")[0], "ClickToUse"));

        // Two ClickToUse clicks in turn equip weapon 0 and then weapon 1, and the saved Using
        // field follows each click.
        game.Do("click ClickToUse", "wait 1");
        Assert.Equal(0, Using(game));
        game.Do("click ClickToUse", "wait 1");
        Assert.Equal(1, Using(game));

        game.Do("click Hook", "wait 1");
        Assert.Equal(6, Tiles("HookScrollView").Count);
        Assert.Equal("Hook0(Clone)", Model());
        // Opening the hook tab shows hook 0's model and marks the tab's image with the selected
        // sprite.
        Assert.Equal("Sprites/Shop/Selected", Shop().FindChildByName("Hook").GetComponent<Image>().sprite.name);

        game.Do("click BackBtn", "wait 1");
        Assert.False(game.Host.IsOpen(WindowType.ShopWindow));
        Assert.True(game.Host.IsOpen(WindowType.StartWindow));

        // After a restart and 3 s of loading, the skin manager reports weapon 1 from the save.
        game.Restart();
        game.Do("wait 3");
        Assert.Equal(1, ModuleManager.Instance.weaponSkinMgr.GetUsingSkin());
    }

    [Fact]
    public void BottomWithTooFewCoinsTipsAndBuysNothing()
    {
        using var game = GameRun.AtHome();
        game.Do("click ShopBtn", "wait 1", "click Hook", "wait 1");
        Transform tile = Tiles("HookScrollView")[2];
        // A red price marks a tile the balance cannot afford.
        Assert.Equal(Color.red, tile.FindChildByName("CoinText").GetComponent<Text>().color);

        game.Do("click Bottom 2", "wait 0.5");
        // The refusal tip appears instead of PurchaseWindow. The preview still switches to Hook2,
        // but the balance and the hookSkin save stay unchanged.
        Assert.Equal("金币不足", game.Text("ContentText"));
        Assert.False(game.Host.IsOpen(WindowType.PurchaseWindow));
        Assert.Equal("Hook2(Clone)", Model());
        Assert.Equal("500", Balance());
        Assert.False(game.Save<Dictionary<string, object>>("hookSkin").ContainsKey("hookSkin2"));
    }

    private static int Using(GameRun game)
    {
        return (int)game.Save<Dictionary<string, object>>("weaponSkin")["Using"];
    }

    private static Transform Shop()
    {
        return ModuleManager.Instance.windowManager.GetWindow(WindowType.ShopWindow).transform;
    }

    private static List<Transform> Tiles(string view)
    {
        Transform content = Shop().FindChildByName(view).FindChildByName("Content");
        return Enumerable.Range(0, content.childCount).Select(content.GetChild).ToList();
    }

    private static bool Shows(Transform tile, string part)
    {
        return tile.FindChildByName(part).gameObject.activeSelf;
    }

    private static string Model()
    {
        Transform modelPos = SingletonMono<StoreScene>.Instance.ModelPos;
        // Exactly one child under the anchor, so a new preview replaces the old model rather than
        // stacking on it.
        Assert.Equal(1, modelPos.childCount);
        return modelPos.GetChild(0).name;
    }

    private static string Balance()
    {
        return ModuleManager.Instance.windowManager.gameDataWindow.transform.FindChildByName("CoinText").GetComponent<Text>().text;
    }
}
