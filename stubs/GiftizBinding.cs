// Stand-in for the Giftiz rewards SDK: it logs the mission and the button's clicks and keeps the button's state.
using UnityEngine;

public static class GiftizBinding
{
    public enum GiftizButtonState
    {
        INVISIBLE,
        NAKED,
        BADGE,
        WARNING
    }

    public static GiftizButtonState giftizButtonState = GiftizButtonState.NAKED;

    public static void missionComplete()
    {
        Debug.Log("Giftiz: mission complete");
        giftizButtonState = GiftizButtonState.BADGE;
    }

    public static void buttonClicked()
    {
        Debug.Log("Giftiz: button clicked");
        giftizButtonState = GiftizButtonState.NAKED;
    }
}
