/*
 * Makes each emotion cell clickable. Init records the cell's EmotionBaseInfo and spawns the
 * emotion prefab as a child at 1.5 scale, and a click broadcasts the emotion's text.
 */
using UnityEngine;
using IxdeZo.UI;
using IxdeZo.Data;

public class chatRoomEmotionPrefebCtrl : MonoBehaviour
{
		public EmotionBaseInfo baseInfo;

		void Awake ()
		{
			UIEventListener.Get (this.gameObject).onClick = ChooseEmotion;
		}

		void Start ()
		{

		}

		void Update ()
		{
	
		}

		public void Init (EmotionBaseInfo key)
		{
				baseInfo = key;
				GameObject temp = GameObject.Instantiate (ChatRoomDataManager.Instance.GetEmotion (key.PrefebName)) as GameObject;
				temp.transform.parent = this.transform;
				temp.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				temp.transform.localPosition = new Vector3 (0, -28.5f, 0);
		}

		public void ChooseEmotion (GameObject btn)
		{
				// Sent on the "Data" channel with key "ChooseEmotion", so Init must have set
				// baseInfo first.
				MessageManager.Instance.CastEvent ("Data", 1, baseInfo.EmoText, "ChooseEmotion");
		}
}
