/*
 * Lists three scene names as enum values within the Gamestrap namespace.
 */
namespace Gamestrap
{
    /// <summary>
    /// Values count up from zero in the order given, so MainMenu is 0 and Gameplay is 2.
    /// </summary>
    public enum ESceneNames { MainMenu, Levels, Gameplay }
}
