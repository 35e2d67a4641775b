/*
 * The button's selected state is read from the stored list when InitLikeBtn attaches the click
 * handler, and Clean detaches it and drops both references. Each click reloads the list from
 * prefs, flips this picture's id, sets the button to match and writes the whole list back.
 */
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Drives a like button for one picture. The liked ids are saved comma-separated under
/// PrefsDef.PICTURE_LIKED; each like is reported to analytics.
/// </summary>
public class LikePictureProxy
{
    private GButton _btn;
    private PictureInfo _info;

    public void InitLikeBtn(GButton btn, PictureInfo info)
    {
        _btn = btn;
        _info = info;
        _btn.selected = FetchLiked().Contains(info.id);
        _btn.onClick.Add(OnLikeClick);
    }

    public void Clean()
    {
        if (_btn != null)
            _btn.onClick.Remove(OnLikeClick);
        _btn = null;
        _info = null;
    }

    private void OnLikeClick(EventContext context)
    {
        List<int> lst = FetchLiked();
        // The toggle follows the stored list, not the button's current state.
        bool like = !lst.Contains(_info.id);
        if (like)
        {
            lst.Add(_info.id);
            AnalysticsUtil.OnPictureLike(_info.id, GameSltInfo.CurSltThemeId, GameSltInfo.CurSltPackId,
                GameSltInfo.pictureIdx, GameDataUtil.IsFreePicture(_info.id));
        }
        else
        {
            lst.Remove(_info.id);
        }
        _btn.selected = like;
        // For example, liked ids 12 and 40 are stored as "12,40".
        PlayerPrefs.SetString(PrefsDef.PICTURE_LIKED, string.Join(",", lst.Select(x => x.ToString()).ToArray()));
    }

    private static List<int> FetchLiked()
    {
        string str = PlayerPrefs.GetString(PrefsDef.PICTURE_LIKED, string.Empty);
        // This check is needed because splitting an empty string yields one empty entry, which
        // int.Parse would reject.
        if (string.IsNullOrEmpty(str))
            return new List<int>();
        return str.Split(',').Select(int.Parse).ToList();
    }
}
