using UnityEngine;

/// <summary>
/// The mail badge: the number of pending Facebook requests, hidden when there are none.
/// </summary>
public class ShowFacebookMailCount : MonoBehaviour
{
	public UILabel CountLabel;
	public GameObject Badge;

	public void SetMailCount(int nCount)
	{
		if (CountLabel != null)
			CountLabel.text = nCount.ToString();
		NGUITools.SetActive(Badge, nCount > 0);
	}
}
