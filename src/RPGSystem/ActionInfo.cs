using UnityEngine;

namespace RPGSystem
{
	/// <summary>
	/// One timed step of a spell: its sound and its effect play when it starts.
	/// </summary>
	public class ActionInfo
	{
		public float		actionTime;
		public GameObject	vfxTarget;
		public string		vfx;
		public string		sound;

		public void vPlay()
		{
			BattleController battleController = Object.FindObjectOfType(typeof(BattleController)) as BattleController;
			if (battleController == null)
				return;

			if (!string.IsNullOrEmpty(sound) && battleController.sfxPlayer != null)
			{
				battleController.sfxPlayer.PlayNamedSound(sound, 1f, false);
			}

			if (!string.IsNullOrEmpty(vfx) && vfxTarget != null && battleController.vfxPlayer != null)
			{
				battleController.vfxPlayer.PlayNamedEffect(vfx, vfxTarget.transform.position);
			}
		}
	}
}
