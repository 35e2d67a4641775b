using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// A row of the lobby wall that the scroll probe can match to a theme.
    /// </summary>
    public interface ILobbyScrollItem
    {
        Rect rectViewPort { get; }
        int themeId { get; }
    }
}
