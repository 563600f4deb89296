/*
 * Register only hands Build to the engine under the name "Game", so nothing here runs until
 * Application.LoadLevel("Game") loads it, and each later load clears the scene and calls Build
 * again. Build creates every object in one pass: the tagged player, one object carrying both the
 * game and GUI managers, the Play Games and sound holders, the HUD, shop and Easter Bunny screens,
 * and seven spawners. The helpers below name and parent each object and attach the one renderer or
 * text component it needs. Hazard and PickUp make prefabs that stay out of the scene until a
 * spawner clones them.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene "Game", built in code with the objects that the scripts look up and the values that
/// the Inspector would hold.
/// </summary>
public static class GameScene
{
    public static void Register()
    {
        Engine.RegisterScene("Game", Build);
    }

    /// <summary>
    /// The names and tags set here are lookup keys: the tests find objects with GameObject.Find and
    /// the touch command finds the player by its Player tag, so a renamed object makes those
    /// lookups return null.
    /// </summary>
    private static void Build()
    {
        // The Collider2D matters because Engine.Touch hands each side the other's Collider2D, so
        // without it the touched pick-up would receive null.
        GameObject player = new GameObject("player") { tag = "Player" };
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider2D>();
        Sprite("shield", player);
        Sprite("magnet", player);
        Sprite("invincibility", player);

        // GameManager and GuiManager share one object named GameManager, which is the name the
        // tests' Game property finds it by.
        GameObject managers = new GameObject("GameManager");
        GameManager gameManager = managers.AddComponent<GameManager>();
        gameManager.player = player.transform;
        gameManager.deathPosition = -10;
        // The tests show these bases as the first-level prices of upgrade slots 1 to 3: with 1000
        // carrots, buying slot 3 (150) and then slot 1 (200) leaves 650, and slot 3 then shows
        // 300.
        gameManager.priceOfChocolateBarUpgradeBase = 200;
        gameManager.priceOfMagnetUpgradeBase = 150;
        gameManager.priceOfInvicibilityUpgradeBase = 150;
        gameManager.priceOfMilkShakeUpgradeBase = 100;
        BuildGui(managers.AddComponent<GuiManager>());

        GPGSyrelor gpg = new GameObject("GPG").AddComponent<GPGSyrelor>();
        gpg.AchCarrotHunter = "CarrotHunter";
        gpg.AchRunner = "Runner";
        gpg.AchMagneto = "Magneto";
        gpg.AchSuperBunny = "SuperBunny";
        gpg.AchChocoholic = "Chocoholic";
        gpg.AchBestFriends = "BestFriends";
        gpg.AchBonbon = "Bonbon";
        gpg.AchUpgrade = "Upgrade";
        gpg.LeaderBoardDistance = "DistanceLeaderboard";
        gpg.LeaderBoardBonbons = "BonbonsLeaderboard";

        MusicManager music = new GameObject("MusicManager").AddComponent<MusicManager>();
        // The second argument is the clip length in seconds (see Clip), and AudioSource.isPlaying
        // stays true for that long after Play unless the source loops.
        music.boom = Clip("boom", 2);
        music.hit = Clip("hit", 1);
        music.music = Clip("music", 60);
        music.steal = Clip("steal", 1);
        music.win = Clip("win", 3);
        music.pickup = Clip("pickup", 0.5f);
        music.magnet = Clip("magnet", 1);
        music.invi = Clip("invi", 1);
        music.gulp = Clip("gulp", 1);
        music.jump = Clip("jump", 0.5f);
        music.click = Clip("click", 0.25f);
        music.winBonus = Clip("winBonus", 2);
        for (int i = 1; i <= 5; i++)
        {
            new GameObject("audioPlayer" + i).AddComponent<AudioSource>();
        }

        Sprite("ChocolateBar", null);
        Sprite("MagnetBar", null);
        Sprite("InvincibilityBar", null);
        Sprite("gameover", null);
        Sprite("currentCarrotsSprite", null);
        Text("currentCarrots", null);
        Text("currentDistance", null);

        // The shop texts and tabs are children so that deactivating ShopBackground hides them all;
        // GameObject.Find then returns null for totalCarrots, which the menu test relies on.
        GameObject shop = new GameObject("ShopBackground");
        Text("totalCarrots", shop);
        Text("totalBonbon", shop);
        GameObject market = Child("ShopTab1", shop);
        GameObject upgrades = Child("ShopTab2", shop);
        for (int i = 1; i <= 4; i++)
        {
            Sprite("pack" + i, market);
            Text("price" + i, upgrades);
            Text("level" + i, upgrades);
        }

        GameObject easterBunny = new GameObject("EasterBunny");
        foreach (string name in new[] { "ChocolateBonusNumber", "DoubleNumber", "ShieldNumber", "BonbonsNumber", "DonatedNumber" })
        {
            Text(name, easterBunny);
        }

        // The picture starts inactive, so Find and Shown miss it until it is activated, as the
        // pause test expects after a pause.
        Sprite("PausedPicture", new GameObject("PausedBackground")).SetActive(false);

        Spawner("BombSpawner", "BombSpawner", 3, 6, 1, 0, Hazard("Bomb", 5));
        Spawner("EnemySpawner", "EnemySpawner", 3, 6, 2, 2, Hazard("Enemy", 6));
        Spawner("MissilSpawner", "MissilSpawner", 10, 15, 1, 1, Hazard("Missile", 10));
        Spawner("ChocolateSpawner", "ChocolateSpawner", 5, 8, 2, 0, PickUp("MilkShake"));
        Spawner("CarrotSpawner", "Untagged", 0.5f, 1.5f, 0.5f, 0, PickUp("Carrot"));
        Spawner("MagnetSpawner", "Untagged", 4, 8, 1.5f, 0, PickUp("Magnet"));
        Spawner("InvincibilitySpawner", "Untagged", 4, 8, 2.5f, 0, PickUp("Invincibility"));
    }

    private static void BuildGui(GuiManager gui)
    {
        // Each name becomes a style that GUISkin.GetStyle finds by name and that the host clicks
        // as "click NAME"; GetStyle throws on a name missing from this list.
        string[] styles = { "Play", "Shop", "Bonbon", "SoundEnabled", "SoundDisabled", "Facebook", "Back", "Donate", "Market", "Upgrades", "Buy", "Pause", "Continue" };
        gui.guiSkin = new GUISkin { customStyles = styles.Select(style => new GUIStyle { name = style }).ToArray() };
        gui.m_styleButton = new GUIStyle { name = "Giftiz" };
        gui.m_textureInvisible = new Texture2D(1, 1) { name = "giftizInvisible" };
        gui.m_textureNaked = new Texture2D(1, 1) { name = "giftizNaked" };
        gui.m_textureBadge = new Texture2D(1, 1) { name = "giftizBadge" };
        gui.m_textureWarning = new Texture2D(1, 1) { name = "giftizWarning" };

        gui.PlayButtonScale = new Vector2(4, 5);
        gui.PlayButtonOffset = new Vector2(5, 5);
        gui.PauseButtonScale = new Vector2(12, 8);
        gui.PauseButtonOffset = new Vector2(9.5f, 0.7f);
        gui.DonateScale = new Vector2(4, 6);
        gui.DonateOffset = new Vector2(5, 7);
        gui.HomeButtonsScale = new Vector2(8, 6);
        gui.BackScale = new Vector2(10, 8);
        gui.ShopButtonOffset = new Vector2(3, 8);
        gui.BackButtonOffset = new Vector2(1, 1);
        gui.EasterBunnyOffset = new Vector2(5, 8);
        gui.SoundButtonOffset = new Vector2(7, 8);
        gui.FacebookScale = new Vector2(12, 8);
        gui.FacebookButtonOffset = new Vector2(9, 9);
        gui.ShopTabScale = new Vector2(5, 8);
        gui.BuyButtonScale = new Vector2(8, 10);
        gui.ShopFirstTabOffset = new Vector2(3, 2);
        gui.ShopSecondTabOffset = new Vector2(7, 2);
        gui.ShopThirdTabOffset = new Vector2(5, 2);
        gui.FirstBuyOffset = new Vector2(2, 8);
        gui.SecondBuyOffset = new Vector2(4, 8);
        gui.ThirdBuyOffset = new Vector2(6, 8);
        gui.FourthBuyOffset = new Vector2(8, 8);
        gui.GiftizScale = new Vector2(12, 8);
        gui.GiftizButtonOffset = new Vector2(1, 9);
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        if (parent != null)
        {
            child.transform.parent = parent.transform;
        }
        return child;
    }

    private static GameObject Sprite(string name, GameObject parent)
    {
        GameObject sprite = Child(name, parent);
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }

    /// <summary>
    /// The MeshRenderer is required because Program.Print reads
    /// GetComponent&lt;MeshRenderer&gt;().enabled on every TextMesh and would throw on a TextMesh
    /// without one.
    /// </summary>
    private static void Text(string name, GameObject parent)
    {
        GameObject text = Child(name, parent);
        text.AddComponent<TextMesh>();
        text.AddComponent<MeshRenderer>();
    }

    /// <summary>
    /// The sample count is seconds × 1000 at 1000 Hz, so AudioClip.length comes back as the seconds
    /// given: 0.25 gives 250 samples and then 0.25 s. The int cast drops anything under a
    /// millisecond.
    /// </summary>
    private static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// Engine.Prefab keeps the object out of the scene, so its MoveOffset never updates and touch
    /// cannot find it; only the clones a spawner makes take part, and the Collider2D is what lets
    /// touch NAME find them.
    /// </summary>
    private static GameObject Hazard(string name, float speed)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<MoveOffset>().speed = speed;
        prefab.AddComponent<Collider2D>();
        return prefab;
    }

    /// <summary>
    /// Pick-ups slide at 5 units a second, the speed the spawner test measures, and their type
    /// string is the prefab's name.
    /// </summary>
    private static GameObject PickUp(string type)
    {
        GameObject prefab = Hazard(type, 5);
        prefab.AddComponent<PowerUpScript>().typeOfPowerUp = type;
        return prefab;
    }

    private static void Spawner(string name, string tag, float spawnMin, float spawnMax, float firstDelay, float y, GameObject prefab)
    {
        SpawnerScript spawner = Child(name, null).AddComponent<SpawnerScript>();
        spawner.gameObject.tag = tag;
        spawner.transform.position = new Vector3(12, y, 0);
        spawner.obj = new[] { prefab };
        spawner.spawnMin = spawnMin;
        spawner.spawnMax = spawnMax;
        spawner.firstDelay = firstDelay;
    }
}
