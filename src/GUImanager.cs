/*
 * Draws the immediate-mode menu and HUD for whichever state gameManager.currentState holds, and
 * writes back the state changes its buttons trigger. Every OnGUI pass looks up scene objects by
 * name, toggles their renderers or children, and refreshes TextMesh counters from the GameManager.
 * It then draws buttons placed by getRect from the inspector offset and scale pairs. Button
 * handlers call GameManager methods to spend carrots, grant bonbons and bonuses, save progress and
 * report to gameManager.gpg, and they play a click through musicManager. The GameManager reference
 * is resolved in Awake, so an object named "GameManager" must exist before any GUI pass.
 */
using System;
using UnityEngine;

public class GuiManager : MonoBehaviour
{
    public GUISkin guiSkin;
    /// <summary>
    /// Found by name in Awake; every other method here reads and writes game state through it.
    /// </summary>
    private GameManager gameManager;

    /// <summary>
    /// Offsets are in tenths of the screen and mark a button's centre; scales divide the screen
    /// size, so a larger scale draws a smaller button.
    /// </summary>
    public Vector2 PlayButtonScale;
    public Vector2 PlayButtonOffset;

    public Vector2 PauseButtonScale;
    public Vector2 PauseButtonOffset;

    public Vector2 DonateScale;
    public Vector2 DonateOffset;

    public Vector2 HomeButtonsScale;
    public Vector2 BackScale;
    public Vector2 ShopButtonOffset;
    public Vector2 BackButtonOffset;
    public Vector2 EasterBunnyOffset;
    public Vector2 SoundButtonOffset;

    public Vector2 FacebookScale;
    public Vector2 FacebookButtonOffset;

    public Vector2 ShopTabScale;
    public Vector2 BuyButtonScale;
    public Vector2 ShopFirstTabOffset;
    public Vector2 ShopSecondTabOffset;
    public Vector2 ShopThirdTabOffset;
    public Vector2 FirstBuyOffset;
    public Vector2 SecondBuyOffset;
    public Vector2 ThirdBuyOffset;
    public Vector2 FourthBuyOffset;

    public Vector2 GiftizScale;
    public Vector2 GiftizButtonOffset;

    /// <summary>
    /// One texture per GiftizBinding button state, chosen by GetGiftizButtonTexture on each
    /// home-screen pass.
    /// </summary>
    public Texture2D m_textureInvisible;
    public Texture2D m_textureNaked;
    public Texture2D m_textureBadge;
    public Texture2D m_textureWarning;

    /// <summary>
    /// Its normal and active backgrounds are overwritten on every START pass, so any background set
    /// in the inspector is replaced.
    /// </summary>
    public GUIStyle m_styleButton;

    void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// Builds a rectangle centred on the grid point (offset.x, offset.y), where the screen is split
    /// into tenths, and sizes it as the screen width and height divided by scale. Example: on an
    /// 800 px wide screen with offset.x 5 and scale.x 4, the width is 200 and x = 80 * 5 - 100 =
    /// 300, so the button spans 300 to 500. Screen.width / 10 is integer division, so an 805 px
    /// screen still uses 80 px steps.
    /// </summary>
    Rect getRect(Vector2 offset, Vector2 scale)
    {
        return new Rect(((Screen.width / 10) * offset.x) - (Screen.width / scale.x) / 2, ((Screen.height / 10) * offset.y) - (Screen.height / scale.y) / 2, Screen.width / scale.x, Screen.height / scale.y);
    }

    /// <summary>
    /// Toggles only the direct children of the named object, never the object itself;
    /// GameObject.Find returns active objects only, so the parent has to stay active to be found on
    /// later calls.
    /// </summary>
    void ShowChildsOf(string name, bool show)
    {
        foreach (Transform transform in GameObject.Find(name).transform)
        {
            transform.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Grants one random bonus. Random.Range(0, 100) on ints returns 0 to 99, so values below 30
    /// (30%) pick a shield, 30 to 59 (30%) pick double carrots, and 60 to 99 (40%) pick the
    /// chocolate bar bonus. Random.Range(1, 2) on ints excludes the upper bound, so it always
    /// passes a count of 1.
    /// </summary>
    public void SortSurprise()
    {
        double power = UnityEngine.Random.Range(0, 100);
        if (power < 30)
        {
            gameManager.ConsumeShield(UnityEngine.Random.Range(1, 2));
        }
        else if (power < 60)
        {
            gameManager.ConsumeDoubleCarrots(UnityEngine.Random.Range(1, 2));
        }
        else if (power < 100)
        {
            gameManager.ConsumeChocolateBarBonus(UnityEngine.Random.Range(1, 2));
        }
    }

    /// <summary>
    /// Maps the current GiftizBinding.giftizButtonState to one of the four inspector textures; a
    /// state outside the four cases leaves the result null.
    /// </summary>
    public Texture2D GetGiftizButtonTexture()
    {
        Texture2D texture = null;
        switch(GiftizBinding.giftizButtonState)
        {
            case GiftizBinding.GiftizButtonState.INVISIBLE:
                texture = m_textureInvisible;
                break;
            case GiftizBinding.GiftizButtonState.NAKED:
                texture = m_textureNaked;
                break;
            case GiftizBinding.GiftizButtonState.BADGE:
                texture = m_textureBadge;
                break;
            case GiftizBinding.GiftizButtonState.WARNING:
                texture = m_textureWarning;
                break;
            default:
                break;
        }
        return texture;
    }

    /// <summary>
    /// Unity may call this several times per frame, once per GUI event, so the lookups and text
    /// updates below repeat on each call, while GUI.Button returns true only on the event that
    /// completes a click. States without a case here, such as GAMEOVER, draw nothing.
    /// </summary>
    void OnGUI()
    {
        GUI.contentColor = Color.black;
        switch (gameManager.currentState)
        {
            // Home screen: hides the shop, the bunny panel, the game-over sprite and the run HUD,
            // which other states switch on.
            case GameStates.START:
                ShowChildsOf("ShopBackground", false);
                ShowChildsOf("EasterBunny", false);
                GameObject.Find("gameover").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("currentCarrotsSprite").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("currentCarrots").GetComponent<MeshRenderer>().enabled = false;
                GameObject.Find("currentDistance").GetComponent<MeshRenderer>().enabled = false;
                // Before a run starts, each stocked bonus is tried in turn, and a true return from
                // its Consume call with -1 turns the matching flag on for this run. The chocolate
                // bonus also adds 20 to chocolateDuration and refills currentChocolate to that
                // value; for example, 10 becomes 30 and the bar starts full at 30.
                if (GUI.Button(getRect(PlayButtonOffset, this.PlayButtonScale), string.Empty, guiSkin.GetStyle("Play")))
                {
                    if (gameManager.ConsumeShield(-1))
                    {
                        gameManager.shield = true;
                    }
                    if (gameManager.ConsumeDoubleCarrots(-1))
                    {
                        gameManager.doubleCarrots = true;
                    }
                    if (gameManager.ConsumeChocolateBarBonus(-1))
                    {
                        gameManager.chocolateBarBonus = true;
                        gameManager.chocolateDuration = gameManager.chocolateDuration + 20f;
                        gameManager.currentChocolate = gameManager.chocolateDuration;
                    }
                    gameManager.currentState = GameStates.INGAME;
                    // MUSIC is the one sound MusicManager sets to loop.
                    gameManager.musicManager.PlaySound(Sounds.MUSIC);
                }
                if (GUI.Button(getRect(ShopButtonOffset, HomeButtonsScale), string.Empty, guiSkin.GetStyle("Shop")))
                {
                    gameManager.currentState = GameStates.SHOP;
                    // Tab 0 falls to the default branch of the tab switch, so the shop opens with
                    // both tab panels hidden until a tab is chosen.
                    gameManager.currentShopTab = 0;
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                }
                if (GUI.Button(getRect(EasterBunnyOffset, HomeButtonsScale), string.Empty, guiSkin.GetStyle("Bonbon")))
                {
                    gameManager.currentState = GameStates.EASTERBUNNY;
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                }
                // The style reflects the status before this pass's click, so the icon flips on the
                // next GUI pass after ChangeSoundStatus.
                string soundstyle = !gameManager.SoundEnabled() ? "SoundDisabled" : "SoundEnabled";
                if (GUI.Button(getRect(SoundButtonOffset, HomeButtonsScale), string.Empty, guiSkin.GetStyle(soundstyle)))
                {
                    gameManager.ChangeSoundStatus();
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                }
                if (GUI.Button(getRect(FacebookButtonOffset, FacebookScale), string.Empty, guiSkin.GetStyle("Facebook")))
                {
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                    Application.OpenURL("http://www.facebook.com/examplegamepage");
                }
                // Giftiz
                Texture2D buttonTexture = GetGiftizButtonTexture();

                m_styleButton.active.background = buttonTexture;
                m_styleButton.normal.background = buttonTexture;

                if (GUI.Button(getRect(GiftizButtonOffset, GiftizScale), string.Empty, m_styleButton))
                {
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                    GiftizBinding.buttonClicked();
                }
                break;
            // Fills the panel's counters from GameManager on each pass; DonatedNumber shows
            // progress toward the fifth donation, for example "3/5".
            case GameStates.EASTERBUNNY:
                ShowChildsOf("EasterBunny", true);
                GameObject.Find("ChocolateBonusNumber").GetComponent<TextMesh>().text = gameManager.totalChocolateBarBonus.ToString();
                GameObject.Find("DoubleNumber").GetComponent<TextMesh>().text = gameManager.totalDoubleCarrots.ToString();
                GameObject.Find("ShieldNumber").GetComponent<TextMesh>().text = gameManager.totalShields.ToString();
                GameObject.Find("BonbonsNumber").GetComponent<TextMesh>().text = gameManager.currentBonbons.ToString();
                GameObject.Find("DonatedNumber").GetComponent<TextMesh>().text = gameManager.bonbonCount + "/5";
                if (GUI.Button(getRect(BackButtonOffset, BackScale), string.Empty, guiSkin.GetStyle("Back")))
                {
                    gameManager.currentState = GameStates.START;
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                }
                // A donation needs at least one bonbon: it calls ConsumeBonbon(-1) and
                // DonateBonbon(1), then advances bonbonCount. On reaching 5 the counter wraps to
                // 0, an achievement is reported and SortSurprise grants a bonus, so with a count
                // of 4 the next donation gives a reward and stores 0. The count is saved after the
                // wrap, which keeps the stored value within 0 to 4.
                if (GUI.Button(getRect(DonateOffset, DonateScale), string.Empty, guiSkin.GetStyle("Donate")))
                {
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                    if (gameManager.currentBonbons > 0)
                    {
                        gameManager.ConsumeBonbon(-1);
                        gameManager.DonateBonbon(1);
                        gameManager.bonbonCount++;
                        if (gameManager.bonbonCount == 5)
                        {
                            gameManager.bonbonCount = 0;
                            gameManager.gpg.ReportAchievement(gameManager.gpg.AchBestFriends);
                            SortSurprise();
                            gameManager.musicManager.PlaySound(Sounds.WINBONUS);
                        }
                        PlayerPrefs.SetInt("bonbonCount", gameManager.bonbonCount);
                        gameManager.gpg.SubmitBonbonsLeaderBoard(gameManager.totalBonbonDonated);
                    }
                }     
                break;
            // Shop screen: the Back, Market and Upgrades buttons always draw, and currentShopTab 1
            // or 2 decides which panel and buy buttons follow.
            case GameStates.SHOP:
                ShowChildsOf("ShopBackground", true);
                GameObject.Find("totalCarrots").GetComponent<TextMesh>().text = gameManager.totalCarrots.ToString();
                GameObject.Find("totalBonbon").GetComponent<TextMesh>().text = gameManager.currentBonbons.ToString();
                if (GUI.Button(getRect(BackButtonOffset, BackScale), string.Empty, guiSkin.GetStyle("Back")))
                {
                    gameManager.currentState = GameStates.START;
                    gameManager.currentShopTab = 0;
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                }
                if (GUI.Button(getRect(ShopFirstTabOffset, ShopTabScale), string.Empty, guiSkin.GetStyle("Market")))
                {
                    gameManager.currentShopTab = 1;
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                }
                if (GUI.Button(getRect(ShopSecondTabOffset, ShopTabScale), string.Empty, guiSkin.GetStyle("Upgrades")))
                {
                    gameManager.currentShopTab = 2;
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                }

                switch (gameManager.currentShopTab)
                {
                    // Market tab: four fixed packs trade 50, 400, 1500 or 2500 carrots for 1, 10,
                    // 50 or 100 bonbons. Bonbons are granted only when ConsumeCarrots with the
                    // negative amount returns true, and the largest pack also reports an
                    // achievement.
                    case 1:
                        ShowChildsOf("ShopTab1", true);
                        ShowChildsOf("ShopTab2", false);
                        if (GUI.Button(getRect(FirstBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                        {
                            gameManager.musicManager.PlaySound(Sounds.CLICK);
                            if (gameManager.ConsumeCarrots(-50))
                            {
                                gameManager.ConsumeBonbon(1);
                            }
                        }
                        if (GUI.Button(getRect(SecondBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                        {
                            gameManager.musicManager.PlaySound(Sounds.CLICK);
                            if (gameManager.ConsumeCarrots(-400))
                            {
                                gameManager.ConsumeBonbon(10);
                            }
                        }
                        if (GUI.Button(getRect(ThirdBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                        {
                            gameManager.musicManager.PlaySound(Sounds.CLICK);
                            if (gameManager.ConsumeCarrots(-1500))
                            {
                                gameManager.ConsumeBonbon(50);
                            }
                        }
                        if (GUI.Button(getRect(FourthBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                        {
                            gameManager.musicManager.PlaySound(Sounds.CLICK);
                            if (gameManager.ConsumeCarrots(-2500))
                            {
                                gameManager.ConsumeBonbon(100);
                                gameManager.gpg.ReportAchievement(gameManager.gpg.AchBonbon);
                            }
                        }
                        break;
                    case 2:
                        ShowChildsOf("ShopTab1", false);
                        ShowChildsOf("ShopTab2", true);

                        // Upgrade levels cap at 4: at that level the price label reads "Maxed" and
                        // the matching buy button below is not drawn.
                        GameObject.Find("price1").GetComponent<TextMesh>().text = gameManager.chocolateBarLevel >= 4 ? "Maxed" : gameManager.priceOfChocolateBarUpgrade.ToString();
                        GameObject.Find("price2").GetComponent<TextMesh>().text = gameManager.magnetLevel >= 4 ? "Maxed" : gameManager.priceOfMagnetUpgrade.ToString();
                        GameObject.Find("price3").GetComponent<TextMesh>().text = gameManager.invincibilityLevel >= 4 ? "Maxed" : gameManager.priceOfInvicibilityUpgrade.ToString();
                        GameObject.Find("price4").GetComponent<TextMesh>().text = gameManager.milkShakeLevel >= 4 ? "Maxed" : gameManager.priceOfMilkShakeUpgrade.ToString();

                        GameObject.Find("level1").GetComponent<TextMesh>().text = gameManager.chocolateBarLevel.ToString();
                        GameObject.Find("level2").GetComponent<TextMesh>().text = gameManager.magnetLevel.ToString();
                        GameObject.Find("level3").GetComponent<TextMesh>().text = gameManager.invincibilityLevel.ToString();
                        GameObject.Find("level4").GetComponent<TextMesh>().text = gameManager.milkShakeLevel.ToString();

                        // Each purchase raises the level before SaveAbilities so the saved value
                        // includes it, then calls UpdateDurations so durations use the new level,
                        // and only then checks HaveFourUpgrades for the achievement. The other
                        // three upgrades repeat this order with their own level and price.
                        if (gameManager.chocolateBarLevel < 4)
                        {
                            if (GUI.Button(getRect(FirstBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                            {
                                gameManager.musicManager.PlaySound(Sounds.CLICK);
                                if (gameManager.ConsumeCarrots(-gameManager.priceOfChocolateBarUpgrade))
                                {
                                    gameManager.chocolateBarLevel++;
                                    gameManager.SaveAbilities();
                                    gameManager.UpdateDurations();
                                    if (gameManager.HaveFourUpgrades())
                                    {
                                        gameManager.gpg.ReportAchievement(gameManager.gpg.AchUpgrade);
                                    }
                                }
                            }
                        }
                        if (gameManager.magnetLevel < 4)
                        {
                            if (GUI.Button(getRect(SecondBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                            {
                                gameManager.musicManager.PlaySound(Sounds.CLICK);
                                if (gameManager.ConsumeCarrots(-gameManager.priceOfMagnetUpgrade))
                                {
                                    gameManager.magnetLevel++;
                                    gameManager.SaveAbilities();
                                    gameManager.UpdateDurations();
                                    if (gameManager.HaveFourUpgrades())
                                    {
                                        gameManager.gpg.ReportAchievement(gameManager.gpg.AchUpgrade);
                                    }
                                }
                            }
                        }
                        if (gameManager.invincibilityLevel < 4)
                        {
                            if (GUI.Button(getRect(ThirdBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                            {
                                gameManager.musicManager.PlaySound(Sounds.CLICK);
                                if (gameManager.ConsumeCarrots(-gameManager.priceOfInvicibilityUpgrade))
                                {
                                    gameManager.invincibilityLevel++;
                                    gameManager.SaveAbilities();
                                    gameManager.UpdateDurations();
                                    if (gameManager.HaveFourUpgrades())
                                    {
                                        gameManager.gpg.ReportAchievement(gameManager.gpg.AchUpgrade);
                                    }
                                }
                            }
                        }
                        if (gameManager.milkShakeLevel < 4)
                        {
                            if (GUI.Button(getRect(FourthBuyOffset, BuyButtonScale), string.Empty, guiSkin.GetStyle("Buy")))
                            {
                                gameManager.musicManager.PlaySound(Sounds.CLICK);
                                if (gameManager.ConsumeCarrots(-gameManager.priceOfMilkShakeUpgrade))
                                {
                                    gameManager.milkShakeLevel++;
                                    gameManager.SaveAbilities();
                                    gameManager.UpdateDurations();
                                    if (gameManager.HaveFourUpgrades())
                                    {
                                        gameManager.gpg.ReportAchievement(gameManager.gpg.AchUpgrade);
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        ShowChildsOf("ShopTab1", false);
                        ShowChildsOf("ShopTab2", false);
                        break;
                }
                break;
            // Run HUD: the counters switched off on the home screen are turned on and refreshed;
            // distance is cast to int, so 123.7 shows as "123 m".
            case GameStates.INGAME:
                GameObject.Find("currentCarrotsSprite").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("currentCarrots").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("currentDistance").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("currentCarrots").GetComponent<TextMesh>().text = gameManager.currentCarrots.ToString();
                GameObject.Find("currentDistance").GetComponent<TextMesh>().text = ((int)gameManager.currentDistance).ToString() + " m";
                // Pausing shows the PausedBackground children and switches to PAUSE, which halts
                // code gated on INGAME, such as MoveOffset scrolling and SpawnerScript spawning.
                if (GUI.Button(getRect(PauseButtonOffset, this.PauseButtonScale), string.Empty, guiSkin.GetStyle("Pause")))
                {
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                    ShowChildsOf("PausedBackground", true);
                    gameManager.currentState = GameStates.PAUSE;
                }
                break;
            case GameStates.PAUSE:
                // Uses the same rectangle and style as the pause button, so one spot toggles
                // between pausing and resuming.
                if (GUI.Button(getRect(this.PauseButtonOffset, this.PauseButtonScale), string.Empty, guiSkin.GetStyle("Pause")))
                {
                    gameManager.musicManager.PlaySound(Sounds.CLICK);
                    ShowChildsOf("PausedBackground", false);
                    gameManager.currentState = GameStates.INGAME;
                }
                break;
            case GameStates.RESULTS:
                GameObject.Find("gameover").GetComponent<SpriteRenderer>().enabled = true;
                // Continue reloads the "Game" scene, which rebuilds its objects instead of
                // resetting them here.
                if (GUI.Button(getRect(PlayButtonOffset, this.PlayButtonScale), string.Empty, this.guiSkin.GetStyle("Continue")))
                {
                    Application.LoadLevel("Game");
                }
                break;
        }
    }
}
