/*
 * Draws one bonus tier row of an artifact: the required value, the attribute text and a state
 * sprite. SetAttriData stores the artifact and tier id and redraws at once. The row reads the tier
 * data and the doubled and activated flags from the artifact, and asks EquipRefineManager whether
 * the tier's threshold is met.
 */
using System.Collections.Generic;
using System.Text;
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class AttriBonusItemUI : MonoBehaviour
	{
		UILabel label_needValue;
		UILabel label_attriDetail;
		UISprite activateState;
		GameObject lockSprite;

		ArtifactInfo thisArtifactInfo;
		int attriId;

		void Awake ()
		{
			LoadContent ();
		}

		void LoadContent ()
		{
			label_needValue = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_needValue");
			label_attriDetail = MMUIHelper.FindDeepChild <UILabel> (gameObject, "label_attriDetail");
			activateState = MMUIHelper.FindDeepChild <UISprite> (gameObject, "activeState");
			lockSprite = MMUIHelper.FindDeepChild (gameObject, "lock").gameObject;
		}

		public void SetAttriData (ArtifactInfo artiInfo, int id)
		{
			thisArtifactInfo = artiInfo;
			attriId = id;
			RefreshUI ();
		}

		void RefreshUI ()
		{
			// attriId indexes every tier collection of the artifact, so each collection needs an
			// entry for it.
			int needValue = thisArtifactInfo.ArtifactAttriNeedData [attriId];
			Dictionary<SLAttri, float> attriChangeDic = thisArtifactInfo.ArtifactAttriData [attriId].AttriDic;

			StringBuilder sb = new StringBuilder ();

			foreach (KeyValuePair<SLAttri, float> pair in attriChangeDic) {
				// Doubled tiers show twice the stored value, for example 15 becomes 30.
				float attriValue = (!thisArtifactInfo.DoubledAttriList [attriId]) ? pair.Value : pair.Value * 2f;

				sb.Append (AttributeUIUtil.GetSLAttriString (pair.Key));
				sb.Append ("+");
				// Attack speed prints as a percentage, for example 0.25 shows 25%. Other values
				// round to whole numbers, for example 12.6 shows 13.
				if (pair.Key == SLAttri.AttackSpeed) {
					sb.Append (string.Format ("{0:0%}", attriValue));
				} else {
					sb.Append (attriValue.ToString ("0"));
				}
				sb.Append (" ");
			}

			string attriStr = sb.ToString ();

			// Drops the space appended after the last attribute.
			label_attriDetail.text = attriStr.Substring (0, attriStr.Length - 1);

			label_attriDetail.color = Color.white;

			label_needValue.text = needValue.ToString ();

			activateState.gameObject.SetActive (true);

			lockSprite.SetActive (false);

			// Doubled takes precedence over activated. Activated tiers choose their sprite by the
			// artifact's IsDouble. All remaining tiers are greyed out.
			if (thisArtifactInfo.DoubledAttriList [attriId]) {
				activateState.spriteName = "shenqi_3_3";
			} else if (thisArtifactInfo.ActivateAttriList [attriId]) {
				if (thisArtifactInfo.IsDouble) {
					activateState.spriteName = "shenqi_3_4";
				} else {
					activateState.spriteName = "shenqi_3_1";
				}
			} else {
				label_attriDetail.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);

				// The threshold is twice the tier id, so tier 3 needs a count of at least 6. Below
				// that, the state sprite hides and the lock shows.
				if (EquipRefineManager.Instance.GetReachedRefineNum (needValue) >= attriId * 2) {
					activateState.spriteName = "shenqi_3_2";
				} else {
					activateState.gameObject.SetActive (false);
					lockSprite.SetActive (true);
				}
			}
		}
	}
}
