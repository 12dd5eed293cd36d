/*
 * Map tile that shows its grid's sprite, or hides the icon when the grid is empty. Awake finds the
 * icon, so SetGridInfo must come after Awake. Each call replaces the stored grid and redraws the
 * tile.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	[XLua.LuaCallCSharp (XLua.GenFlag.No)]
	[XLua.Hotfix (XLua.HotfixFlag.Stateless)]
	public class UIStepGrid : MonoBehaviour
	{
		AdventureGrid _gridData;
		UISprite _gridIcon;

		void Awake()
		{
			LoadContent ();
		}

		void LoadContent ()
		{
			_gridIcon = MMUIHelper.FindDeepChild <UISprite> (gameObject, "icon");
		}

		public void SetGridInfo (AdventureGrid grid)
		{
			_gridData = grid;

			if (_gridData.IsEmpty) {
				_gridIcon.gameObject.SetActive (false);
			} else {
				_gridIcon.gameObject.SetActive (true);
				_gridIcon.spriteName = _gridData.SpriteName;
			}
		}
	}
}
