using UnityEngine;
using System.Collections;

/// <summary>
/// One star of the after-action report, filled from 0 (empty) to 1 (full).
/// </summary>
public class StarFill : MonoBehaviour
{
	public UISprite FillSprite;

	float m_fFill = 0f;

	public void SetFill(float fFill)
	{
		m_fFill = Mathf.Clamp01(fFill);
		if (FillSprite == null)
			FillSprite = GetComponent<UISprite>();
		if (FillSprite != null)
			FillSprite.fillAmount = m_fFill;
	}

	/// <summary>
	/// After fDelay seconds, plays the named sound and fills from the current fill to fTarget over
	/// fDuration seconds.
	/// </summary>
	public void GradualFill(float fTarget, float fDuration, float fDelay, string szSoundName, SFXPlayer sfxPlayer)
	{
		StartCoroutine(GradualFillGo(fTarget, fDuration, fDelay, szSoundName, sfxPlayer));
	}

	IEnumerator GradualFillGo(float fTarget, float fDuration, float fDelay, string szSoundName, SFXPlayer sfxPlayer)
	{
		if (fDelay > 0f)
			yield return new WaitForSeconds(fDelay);

		if (sfxPlayer != null)
			sfxPlayer.PlayNamedSound(szSoundName);

		float fStart = m_fFill;
		float fTime = 0f;
		while (fTime < fDuration)
		{
			SetFill(Mathf.Lerp(fStart, fTarget, fTime / fDuration));
			yield return null;
			fTime += Time.deltaTime;
		}
		SetFill(fTarget);
	}
}
