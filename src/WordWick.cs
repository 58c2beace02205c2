using UnityEngine;

/// <summary>
/// The turn timer: its fill follows the time left of the turn, and it can blink into a new colour.
/// </summary>
public class WordWick : MonoBehaviour
{
	public UISprite fill;
	public UILabel timeLabel;
	public float fBlinkTime = 1f;
	public float fBlinkInterval = 0.1f;

	private Color m_TargetColor = Color.white;
	private Color m_StartColor = Color.white;
	private float m_fBlinkTimer;

	public void vSetTime(float fTimeLeft, float fMaxTime)
	{
		if (fill)
		{
			fill.fillAmount = fMaxTime > 0f ? Mathf.Clamp01(fTimeLeft / fMaxTime) : 0f;
		}
		if (timeLabel)
		{
			timeLabel.text = Mathf.CeilToInt(Mathf.Max(0f, fTimeLeft)) + "s";
		}
	}

	public void BlinkToColor(Color color)
	{
		m_StartColor = fill ? fill.color : Color.white;
		m_TargetColor = color;
		m_fBlinkTimer = fBlinkTime;
	}

	void Update()
	{
		if (m_fBlinkTimer <= 0f || !fill)
			return;

		m_fBlinkTimer -= Time.deltaTime;
		if (m_fBlinkTimer <= 0f)
		{
			fill.color = m_TargetColor;
			return;
		}
		bool bOn = ((int)(m_fBlinkTimer / fBlinkInterval) % 2) == 0;
		fill.color = bOn ? m_TargetColor : m_StartColor;
	}
}
