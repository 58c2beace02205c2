using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pop-up about one enemy of the level intro's first wave: its name and picture.
/// </summary>
public class EnemyInfoScreen : MonoBehaviour
{
	public GameObject EnemyInfoPanel;
	public UILabel EnemyNameLabel;
	public UISprite EnemySprite;

	/// <summary>
	/// enemyIndex is the enemy slot 0..2; the single-enemy layout passes 1 for its only enemy, so
	/// an index past the wave's end shows the last enemy.
	/// </summary>
	public void MonsterInfoPressed(int enemyIndex, LevelInfo levelInfo)
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		List<WaveEnemyInfo> enemies = levelInfo.waves[0].enemies;
		WaveEnemyInfo enemy = enemies[Mathf.Min(enemyIndex, enemies.Count - 1)];

		EnemyNameLabel.text = enemy.name.Replace('_', ' ').ToUpper();
		EnemySprite.spriteName = frontEnd.levelIntro.GetEnemyTexture(enemy.name);
		NGUITools.SetActive(EnemyInfoPanel, true);
		if (frontEnd.sfxPlayer != null)
			frontEnd.sfxPlayer.PlayNamedSound("Popup", 0.8f);
	}

	public void ExitEnemyIntro()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		frontEnd.InEnemyInfo = false;
		frontEnd.InLevelIntro = true;
		NGUITools.SetActive(EnemyInfoPanel, false);
		if (frontEnd.sfxPlayer != null)
			frontEnd.sfxPlayer.PlayNamedSound("Exit");
	}
}
