/*
 * Drives a two-layer bar in which one fill trails the other toward the same value. Each frame,
 * Update moves each FillInfo either at a constant rate (go-to) or over a fixed time (lerp).
 * vSetPercent moves the leading fill, and vStartUpdate then makes the other fill chase the
 * leader's live value. bTransitionComplete reports when both have arrived. A fill writes to a
 * UIProgressBar on its sprite if there is one, and otherwise to the sprite's fillAmount.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
	public UISprite background;
	public UISprite secondaryBackground;
	public UISprite fill0;
	public UISprite fill1;

	/// <summary>
	/// Picks which fill leads: when false, vSetPercent moves fill1 and fill0 follows; when true,
	/// the roles swap.
	/// </summary>
	public bool m_bFlipFill = false;

	public UILabel label_health;

	private FillInfo m_Fill1 = null;
	private FillInfo m_Fill2 = null;

	void Awake()
	{
		// The FillInfo constructor reads the sprite's gameObject, so fill0 and fill1 must both be
		// assigned before Awake.
		m_Fill1 = new FillInfo (fill0);
		m_Fill2 = new FillInfo (fill1);
	}

	// Update is called once per frame
	void Update ()
	{
		float fTimeDiff = Time.deltaTime;

		if (m_Fill1 != null)
		{
			// Go-to mode takes priority; vUpdateLerp does nothing unless fTransitionTimeTotal > 0,
			// and go-to setup sets that to zero.
			if (m_Fill1.bGoToPercent)
			{
				m_Fill1.vUpdateGoTo (fTimeDiff);
			}
			else
			{
				m_Fill1.vUpdateLerp (fTimeDiff);
			}
		}

		if (m_Fill2 != null)
		{
			if (m_Fill2.bGoToPercent)
			{
				m_Fill2.vUpdateGoTo (fTimeDiff);
			}
			else
			{
				m_Fill2.vUpdateLerp (fTimeDiff);
			}
		}


	}

	private class FillInfo
	{
		public float fTransitionTimer;
		public float fTransitionTimeTotal;
		public float fStartPercent;
		public float fTargetPercent;
		public UISprite sprite;
		/// <summary>
		/// While set, the target is read from this other fill every frame, so a follower chases a
		/// moving value; it is cleared when the transition completes.
		/// </summary>
		public FillInfo spriteMatchFill;

		public bool bGoToPercent;
		public bool bComplete;

		public float fGoToSpeed;

		private UIProgressBar progBar;

		public FillInfo(UISprite theSprite) 
		{
			sprite = theSprite;

			progBar = sprite.gameObject.GetComponent<UIProgressBar>();
		}

		public float GetFill()
		{
			if (progBar != null)
			{
				return progBar.value;
			}
			else
			{
				return sprite.fillAmount;
			}
		}

		public void SetFill(float fAmount)
		{
			if (progBar != null)
			{
				progBar.value = fAmount;
			}
			else
			{
				sprite.fillAmount = fAmount;
			}


			// A fill of zero or less hides the sprite's object and any positive fill shows it,
			// including mid-transition.
			if (fAmount <= 0f)
			{
				sprite.gameObject.SetActive (false);
			}
			else
			{
				sprite.gameObject.SetActive (true);
			}
		}

		public bool bTransitionComplete ()
		{
			return bComplete;
		}

		public void vUpdateLerp(float fTimeDiff)
		{
			if (fTransitionTimeTotal > 0f)
			{
				fTransitionTimer += fTimeDiff;

				if (spriteMatchFill != null)
				{
					fTargetPercent = spriteMatchFill.GetFill ();
				}

				// Example: start 0.2, target 0.8, total 0.5 s; after 0.25 s the ratio is 0.5,
				// giving a fill of 0.2 + 0.5 × 0.6 = 0.5. At a ratio of 1 or more the fill is
				// clamped to the target and the total is zeroed, so later frames do nothing.
				float fLerpPercent = fTransitionTimer / fTransitionTimeTotal;

				if (fLerpPercent >= 1f)
				{
					fLerpPercent = 1.0f;
					fTransitionTimeTotal = 0f;

					spriteMatchFill = null;
					bComplete = true;
				}

				float fNewFill = fStartPercent + fLerpPercent * (fTargetPercent - fStartPercent);

				SetFill (fNewFill);
			}
		}

		public void vUpdateGoTo(float fTimeDiff)
		{
			if (bGoToPercent)
			{
				float fNewFill = GetFill ();

				if (spriteMatchFill != null)
				{
					fTargetPercent = spriteMatchFill.GetFill ();
				}

				// Moves by fTimeDiff × fGoToSpeed per frame and snaps to the target once it
				// crosses it. Example: fill 1.0, target 0.4, speed 0.5 reaches 0.4 after 1.2 s.
				if (fNewFill < fTargetPercent)
				{
					fNewFill += fTimeDiff*fGoToSpeed;

					if (fNewFill >= fTargetPercent)
					{
						fNewFill = fTargetPercent;
						bGoToPercent = false;

						spriteMatchFill = null;
						bComplete = true;
					}
				}
				else if (fNewFill > fTargetPercent)
				{
					fNewFill -= fTimeDiff*fGoToSpeed;

					if (fNewFill <= fTargetPercent)
					{
						fNewFill = fTargetPercent;
						bGoToPercent = false;

						spriteMatchFill = null;
						bComplete = true;
					}
				}
				else
				{
					// Already at the target, so the transition completes at once, without a step.
					bGoToPercent = false;
					spriteMatchFill = null;
					bComplete = true;

				}

				SetFill (fNewFill);
			}
		}

		public void vSetTargetPercent(float fPercent, float fTransitionTime, bool bLerp)
		{
			if (fTransitionTime > 0.0f)
			{
				fStartPercent = GetFill ();
				fTargetPercent = fPercent;
				fTransitionTimeTotal = fTransitionTime;
				bComplete = false;
				// The transition time also becomes the go-to rate in fill units per second, so 0.5
				// moves a full bar in 2 s.
				fGoToSpeed = fTransitionTime;
			}
			else
			{
				// A zero or negative time snaps the fill and marks it complete; in go-to mode the
				// next vUpdateGoTo sees the fill equal to the target and simply completes.
				SetFill (fPercent);

				fStartPercent = GetFill ();
				fTargetPercent = fPercent;
				fTransitionTimeTotal = 0f;
				fGoToSpeed = 0f;

				bComplete = true;
			}

			// bLerp picks the mode: lerp keeps the timed total, while go-to zeroes it so only the
			// rate-based update moves the fill.
			if (bLerp)
			{
				bGoToPercent = false;
				fTransitionTimeTotal = fTransitionTime;
			}
			else
			{
				bGoToPercent = true;
				fTransitionTimeTotal = 0f;
			}
		}

	}


	/// <summary>
	/// The follower starts from the leader's current fill, moves at fSpeed per second, and is then
	/// linked to the leader so it tracks later changes.
	/// </summary>
	public void vStartUpdate(float fSpeed = 0.5f)
	{
		if (m_bFlipFill)
		{
			m_Fill2.vSetTargetPercent (m_Fill1.GetFill (), fSpeed, false);
			m_Fill2.spriteMatchFill = m_Fill1;
		}
		else
		{
			m_Fill1.vSetTargetPercent (m_Fill2.GetFill (), fSpeed, false);
			m_Fill1.spriteMatchFill = m_Fill2;
		}
	}

	/// <summary>
	/// The leading fill moves toward fPercent at 0.5 fill units per second; call vStartUpdate
	/// afterwards to make the other fill follow.
	/// </summary>
	public void vSetPercent(float fPercent)
	{
		if (m_bFlipFill)
		{
			m_Fill1.vSetTargetPercent (fPercent, 0.5f, false);
		}
		else
		{
			m_Fill2.vSetTargetPercent (fPercent, 0.5f, false);
		}
	}

	/// <summary>
	/// Sets both fills at once and marks both complete; lerp mode with a zero total means no update
	/// moves them afterwards.
	/// </summary>
	public void vSnapPercent(float fPercent)
	{
		m_Fill1.vSetTargetPercent (fPercent, 0.0f, true);
		m_Fill2.vSetTargetPercent (fPercent, 0.0f, true);
	}

	public void vSetPanelFade(float fFade)
	{
		m_Fill1.sprite.alpha = fFade;
		m_Fill2.sprite.alpha = fFade;
	}

	public bool bTransitionComplete()
	{
		return m_Fill1.bTransitionComplete () && m_Fill2.bTransitionComplete ();
	}

	/// <summary>
	/// Widths are cast to int, which truncates them; the background is not scaled but set to
	/// fill1's new width plus 60.
	/// </summary>
	public void ScaleWidth(float fScale)
	{
		if (secondaryBackground != null)
		{
			secondaryBackground.width = (int)(secondaryBackground.width * fScale);
		}

		if (fill0 != null)
		{
			fill0.width = (int)(fill0.width * fScale);
		}

		if (fill1 != null)
		{
			fill1.width = (int)(fill1.width * fScale);
		}

		if (background != null)
		{
			background.width = fill1.width + 60;
		}
	}
}
