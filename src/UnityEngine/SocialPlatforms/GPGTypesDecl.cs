/*
 * Internal enums naming achievement kinds, standard or incremental, and states: unlocked,
 * revealed, hidden.
 */
namespace UnityEngine.SocialPlatforms
{
    internal enum GPGACType
    {
        Type_Standard,
        Type_Incremental
    }

    internal enum GPGACState
    {
        State_Unlocked,
        State_Revealed,
        State_Hidden
    }
}
