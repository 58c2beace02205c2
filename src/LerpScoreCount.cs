using UnityEngine;

/// <summary>
/// Counts a score label up or down from the value shown to a target over a given time.
/// </summary>
public class LerpScoreCount : MonoBehaviour {

	private int originalValue = 0; 

	private int currentValue = 0; 

	private int finalValue = 0; 

	private float lerpTime = 1f; 

	private bool lerpActive = false; 

	private float timer = 0f; 

	private UILabel scoreLabel = null; 

	// Use this for initialization
	void Start ()
	{ 
		scoreLabel = this.gameObject.GetComponent<UILabel>(); 
	}
	 
	// Update is called once per frame
	void Update () 
	{ 
		if(!lerpActive) return; 
		
		timer-=Time.deltaTime; 
		
		// For example, going from 100 to 200 with 0.25 of 1 second left shows 175. The cast
		// truncates toward zero.
		currentValue = (int)(originalValue + (1f-(timer/lerpTime)) * (finalValue - originalValue)); 
		
		// The last frame snaps to the exact final value, which covers overshoot and truncation.
		if(timer <= 0 )
		{ 
			lerpActive = false; 
			currentValue = finalValue; 
		} 

		Show(); 
	}
	
	
	/// <summary>
	/// Set the specified score and newLerpTime.
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="newLerpTime">New lerp time.</param> 
	
	public void Set(int score, float newLerpTime)
	{ 
		lerpActive = true; 
		
		lerpTime = newLerpTime; 
		
		timer = lerpTime; 
		
		originalValue = currentValue; 
		
		finalValue = score; 
		
		Show(); 
	}
	
	
	/// <summary>
	/// Sets the displayed score immediately.
	/// </summary>
	/// <param name="score">Score.</param> 
	
	public void SetImmediate(int score)
	{ 
		lerpActive = false; 
		
		currentValue = score; 
		
		Show(); 
	}
	
	/// <summary>
	/// Show this instance.
	/// </summary> 
	
	public void Show()
	{ 
		if(scoreLabel)
		{ 
			scoreLabel.text = currentValue.ToString(); 
		}
	}
}
