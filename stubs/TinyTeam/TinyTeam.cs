// Stand-in for the TinyTeam.UI namespace that Game_Animations imports and uses nothing from; it is not the real
// library. A namespace exists only while it holds a type, so it holds this one.
namespace TinyTeam.UI
{
    public static class TinyTeamUIPlaceholder { }
}
