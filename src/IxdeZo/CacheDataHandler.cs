/*
 * Keeps JSON payloads for one server event on an object that survives scene loads, and sends them
 * on a timer. Callers push data with CacheData. Once every invokeTime seconds, Update calls
 * SendData, which sends only the most recently pushed item through ServerManager and discards the
 * rest. ImmediatelySendData does the same send without waiting for the timer.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxdeZo.Data;

namespace IxdeZo
{
	public class CacheDataHandler : MonoBehaviour
	{
		public string EventName;

		public Stack<JsonData> CachedDatas = new Stack<JsonData>();

		public void Init(string eventName, float invokeDeltaTime)
		{
			this.EventName = eventName;
			this.isInit = true;
			this.invokeTime = invokeDeltaTime;
		}

		private void Update()
		{
			if (this.invokeCD < this.invokeTime)
			{
				this.invokeCD += Time.deltaTime;
				return;
			}
			this.SendData();
			this.invokeCD = 0f;
		}

		public void CacheData(JsonData data)
		{
			this.CachedDatas.Push(data);
		}

		public void ClearCachedData()
		{
			this.CachedDatas.Clear();
		}

		private void Awake()
		{
			Object.DontDestroyOnLoad(base.gameObject);
		}

		private void SendData()
		{
			// While the game is reborning, the cache is emptied first, so nothing gets sent.
			if (GameManager.IsReborning)
			{
				this.ClearCachedData();
			}
			if (this.CachedDatas.Count > 0)
			{
				this.nextDataToSend = this.CachedDatas.Pop();
				MonoSingleton<ServerManager>.Instance.SendImmediately(this.EventName, this.nextDataToSend);
				this.ClearCachedData();
				Debug.Log("Send Cache Event : " + this.EventName);
			}
		}

		public void ImmediatelySendData()
		{
			this.SendData();
		}

		private bool isInit;

		private float invokeTime;

		private JsonData nextDataToSend;

		private float invokeCD;
	}
}
