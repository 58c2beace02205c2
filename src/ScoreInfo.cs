using UnityEngine;

/// <summary>
/// One row of the friends' high-score list.
/// </summary>
public class ScoreInfo : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel ScoreLabel;
	public UITexture Picture;

	public void Clear()
	{
		NameLabel.text = string.Empty;
		ScoreLabel.text = string.Empty;
		Picture.mainTexture = null;
	}

	public void SetResult(WordGameSocial.TopScoreInfo result)
	{
		NameLabel.text = result.profile.firstName ?? string.Empty;
		ScoreLabel.text = result.score.ToString();
		Picture.mainTexture = result.profile.pic;
		FacebookRemote fbRemote;
		if (result.profile.pic == null && (fbRemote = FindObjectOfType<FacebookRemote>()) != null)
			StartCoroutine(fbRemote.GetPicture(result.profile.id, PictureCallback));
	}

	/// <summary>
	/// A failed download (null) leaves the picture blank.
	/// </summary>
	void PictureCallback(Texture tex)
	{
		if (tex != null)
			Picture.mainTexture = tex;
	}
}
