using System.Collections;
using System.Collections.Generic;
using RPGSystem;
using UnityEngine;

/// <summary>
/// An enemy of a wave (or a summoned one). On its turn it spells a word from the dictionary with
/// letter tiles of its own, one point of damage a letter, or uses its ability on every other turn of
/// its own when the ability can act.
/// </summary>
public class EnemySpawned : CharacterBase
{
	public UILabel titleLabel;
	public UILabel letterBubble;
	public UILabel immunityLabel;
	public GameObject targetMarker;
	public Transform letterRow;

	private List<Tile> m_LetterTiles = new List<Tile>();
	private int m_nTurnsTaken;

	public void Setup(CharacterBaseInfo info, WaveEnemyInfo waveInfo)
	{
		m_Info = info;
		vSetHealth(info.health, info.health);

		if (titleLabel)
		{
			titleLabel.text = info.title;
		}

		if (waveInfo != null && waveInfo.customSetup.ContainsKey("immunity_letter"))
		{
			LetterImmunityEffect immunity = new LetterImmunityEffect();
			immunity.immunityLetter = (char)waveInfo.customSetup["immunity_letter"];
			vAddStatusEffect(immunity, this);

			if (immunityLabel)
			{
				immunityLabel.text = "IMMUNE TO " + immunity.immunityLetter;
				NGUITools.SetActive(immunityLabel.gameObject, true);
			}
		}
	}

	public void BecomeDrawn()
	{
		gameObject.SetActive(true);
		if (m_Animator)
		{
			m_Animator.Play("Drawn");
		}
	}

	public void ComeAlive()
	{
		if (m_Animator)
		{
			m_Animator.Play("Idle");
		}
		vShowHealth();
	}

	public IEnumerator ShowLetterBubble(char letter, int damage)
	{
		return ShowBubble(letter + " " + damage);
	}

	public IEnumerator ShowBubble(string szText)
	{
		if (!letterBubble)
			yield break;

		letterBubble.text = szText;
		NGUITools.SetActive(letterBubble.gameObject, true);
		yield return new WaitForSeconds(0.5f);
		NGUITools.SetActive(letterBubble.gameObject, false);
	}

	public void vShowTarget(bool bTarget)
	{
		NGUITools.SetActive(targetMarker, bTarget);
	}

	void OnPress(bool bDown)
	{
		if (bDown)
		{
			BattleController battleController = FindObjectOfType(typeof(BattleController)) as BattleController;
			battleController.vSetTarget(this);
		}
	}

	protected override void vDie()
	{
		base.vDie();
		SaveGameData.m_nScroodlesErased++;

		BattleController battleController = FindObjectOfType(typeof(BattleController)) as BattleController;
		if (battleController != null && battleController.sfxPlayer != null)
		{
			battleController.sfxPlayer.PlayNamedSound("Erase", 1f, false);
		}

		vShowTarget(false);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// This enemy's turn against the target. An ability that puts a status effect on the target acts
	/// at once and gives no spell (null); a summon is a spell; otherwise the enemy spells a word: a
	/// doubledamage on the ability turn of doubledamage or while enraged, a WordAttack else.
	/// </summary>
	public Spell GetTurnSpell(CharacterBase target, WordGameDictionary dictionary)
	{
		m_nTurnsTaken++;

		string szAbility = string.Empty;
		if (m_Info != null && m_Info.customData.ContainsKey("ability"))
		{
			szAbility = m_Info.customData["ability"];
		}
		bool bAbilityTurn = (m_nTurnsTaken % 2) == 1;

		if (bAbilityTurn)
		{
			if (szAbility == "summon")
			{
				Summon summon = new Summon(this);
				summon.SummonCharacter = m_Info.customData["summon"];
				if (summon.CanExecute())
				{
					StartCoroutine(ShowBubble("BAKE!"));
					return summon;
				}
			}
			else if (szAbility == "ink" && !target.bHasStatusEffect<InkStatusEffect>())
			{
				InkStatusEffect ink = new InkStatusEffect();
				ink.maxTiles = 3;
				ink.numTurns = 2;
				return UseEffect(ink, target, "INK!", "Ink");
			}
			else if (szAbility == "confuse" && !target.bHasStatusEffect<ConfusionStatusEffect>())
			{
				ConfusionStatusEffect confusion = new ConfusionStatusEffect();
				confusion.maxTiles = 3;
				confusion.numTurns = 2;
				return UseEffect(confusion, target, "CONFUSE!", "Confuse");
			}
			else if (szAbility == "speedup" && !target.bHasStatusEffect<WordWickSpeedupEffect>())
			{
				WordWickSpeedupEffect speedup = new WordWickSpeedupEffect();
				speedup.numTurns = 2;
				return UseEffect(speedup, target, "HURRY!", "Haste");
			}
			else if (szAbility == "enrage" && !bHasStatusEffect<EnragedStatusEffect>())
			{
				EnragedStatusEffect enraged = new EnragedStatusEffect();
				enraged.numTurns = 2;
				vAddStatusEffect(enraged, this);
			}
		}

		List<string> words = dictionary.GetWordList(m_Info.wordLength, m_Info.wordLength);
		if (words.Count == 0)
		{
			Debug.LogWarning(name + " knows no word of " + m_Info.wordLength + " letters.");
			return null;
		}

		string szWord = words[Random.Range(0, words.Count)];
		WordAttackInfo attackInfo = new WordAttackInfo();
		attackInfo.word = szWord;
		attackInfo.tiles.AddRange(GetWordTiles(szWord));
		attackInfo.damageTargets.Add(target);
		Debug.Log(name + " attacks with " + szWord);

		if ((bAbilityTurn && szAbility == "doubledamage") || bHasStatusEffect<EnragedStatusEffect>())
		{
			return new doubledamage(this, attackInfo);
		}
		return new WordAttack(this, attackInfo);
	}

	private Spell UseEffect(StatusEffect effect, CharacterBase target, string szBubble, string szSound)
	{
		target.vAddStatusEffect(effect, this);
		StartCoroutine(ShowBubble(szBubble));

		BattleController battleController = FindObjectOfType(typeof(BattleController)) as BattleController;
		if (battleController.sfxPlayer != null)
		{
			battleController.sfxPlayer.PlayNamedSound(szSound, 1f, false);
		}
		return null;
	}

	/// <summary>
	/// The enemy's own tiles spelling the word, one point each.
	/// </summary>
	public List<Tile> GetWordTiles(string szWord)
	{
		while (m_LetterTiles.Count < szWord.Length)
		{
			GameObject tileObject = Instantiate(Resources.Load("Prefabs/Tile")) as GameObject;
			tileObject.name = "Letter" + m_LetterTiles.Count;
			tileObject.transform.SetParent(letterRow, false);
			m_LetterTiles.Add(tileObject.GetComponent<Tile>());
		}

		List<Tile> tiles = new List<Tile>();
		for (int i = 0; i < szWord.Length; i++)
		{
			Tile tile = m_LetterTiles[i];
			tile.powerUpInfo = null;
			tile.setLetter(szWord[i]);
			tile.setScore(1);
			tiles.Add(tile);
		}
		return tiles;
	}
}
