/*
 * Builds an artifact's sprite name by appending its Id to a fixed prefix.
 */
using IxdeZo.Data;
using FensaVel.UI;
using UnityEngine;

namespace IxdeZo.UI
{
	public class ArtifactUIUtil
	{
		public static string GetArtifactSpriteName (ArtifactInfo artiInfo)
		{
			return "shenqi_4_" + artiInfo.Id.ToString ();
		}
	}
}
