using UnityEngine;

/// <summary>
/// Moves the player's picture on the map from the last level to the newly unlocked one.
/// </summary>
public class PlayerPicUnlockAnim : MonoBehaviour
{
	public float fDuration = 1.5f;

	bool m_bAnimating = false;
	float m_fTimer = 0f;
	Vector3 m_vFrom;
	Vector3 m_vTo;

	/// <summary>
	/// Positions are in the picture's parent space; the picture keeps its own depth (z).
	/// </summary>
	public void StartAnimation(Vector3 vFrom, Vector3 vTo)
	{
		m_vFrom = new Vector3(vFrom.x, vFrom.y, transform.localPosition.z);
		m_vTo = new Vector3(vTo.x, vTo.y, transform.localPosition.z);
		m_fTimer = 0f;
		m_bAnimating = true;
		transform.localPosition = m_vFrom;
	}

	void Update()
	{
		if (!m_bAnimating)
			return;

		m_fTimer += Time.deltaTime;
		if (m_fTimer >= fDuration)
		{
			m_bAnimating = false;
			transform.localPosition = m_vTo;
		}
		else
		{
			transform.localPosition = Vector3.Lerp(m_vFrom, m_vTo, m_fTimer / fDuration);
		}
	}
}
