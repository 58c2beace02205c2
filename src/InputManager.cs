/*
 * Polls Unity input once per frame and turns each mapped control into a value plus three bitmasks:
 * held, just pressed and just released. Start builds one SControlMap per EControl entry and binds
 * it, and Update must run before the queries in a frame so the masks are current. The player-input
 * and pause flags are static and shared; while either blocks input, every control reads zero.
 * Callers reach the component through getInput, which finds it on the scene object
 * GameSystemObject and caches it.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	//Singleton patten.
	private 		static 	InputManager 	s_InputComponent;
	private 		static 	GameObject		s_InputObject;

	//This is used to access the keyboard and or controller.
	public enum EControl
	{
		invalid = -1,
		Activate = 0,

		nControlCount
	}
	
	/// <summary>
	/// Bit n of each mask is control n; the Last masks keep the previous frame's bits for edge
	/// detection.
	/// </summary>
	private int					m_mButtonPressed;
	private int					m_mButtonHeld;
	private int					m_mButtonReleased;
	private int					m_mLastButtonPressed;
	private int					m_mLastButtonHeld;

	public class SControlMap {
		public KeyCode					m_eKeyCode;
		public string					m_szUnityCtrlName;
		public bool 					m_bIsAxis;
		/// <summary>
		/// Per-frame value: the analog reading for axes, 1 or 0 for keys and buttons.
		/// </summary>
		public float 					m_fAxis;

		public SControlMap()
		{
		}
		
		public void vSetup(string szUnityCtrlName, bool bIsAxis, KeyCode eKeyCode)
		{
			m_szUnityCtrlName = szUnityCtrlName;
			m_bIsAxis = bIsAxis;
			m_eKeyCode = eKeyCode;
		}
	};

	//Holds actual control maps.
	private	SControlMap[]			m_aCtrlMap = new SControlMap[(int)EControl.nControlCount];

	/// <summary>
	/// Static, so every InputManager shares them; bIsPlayerInputEnabled combines them.
	/// </summary>
	static bool m_bPlayerInputEnabled = true;
	static bool m_bGamePaused;

	public static InputManager getInput()
	{
		if (s_InputComponent == null)
		{
			// Cached once found, so later calls skip the lookup.
			s_InputComponent = (InputManager)(getInputObject().GetComponent(typeof(InputManager)));
		}
		
		return s_InputComponent;
	}
	
	public static GameObject getInputObject()
	{
		if (s_InputObject == null)
		{
			s_InputObject = GameObject.Find ("GameSystemObject");
		}
		
		return s_InputObject;
	}
	
	public static void enablePlayerInput(bool bEnable)
	{
		m_bPlayerInputEnabled = bEnable;
	}
	
	public static void gamePaused(bool bPaused)
	{
		m_bGamePaused = bPaused;
	}
	
	public static bool bIsPlayerInputEnabled()
	{
		return (m_bPlayerInputEnabled && !m_bGamePaused);
	}

	/// <summary>
	/// Start must have created the array element first, or it is null here.
	/// </summary>
	private void vSetCtrlMap(EControl eCtrl, string szUnityName, bool bAxis, KeyCode eKeyCode)
	{
		m_aCtrlMap[(int)eCtrl].vSetup(szUnityName, bAxis, eKeyCode);
	}

	public bool bTouchOn()
	{
		return false;
	}

	public Vector3 vecScreenTouchPos()
	{
		//All values return are between 0 and 1
		return new Vector3(0, 0, 0);
	}

	// Use this for initialization
	void Start ()
	{
		//Init a SControlMap for each type.
		for(int i = 0; i < m_aCtrlMap.Length; i++)
		{
			// Array slots start as null, so each needs an instance before vSetCtrlMap or Update
			// use it.
			m_aCtrlMap[i] = new SControlMap();			
		}
		
		//Map Controls.
		vSetCtrlMap(EControl.Activate, "Activate", false, KeyCode.None);	

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Keep last frame's masks before clearing, so edges are found against them.
		m_mLastButtonPressed = m_mButtonPressed;
		m_mLastButtonHeld    = m_mButtonHeld;
		m_mButtonPressed     = 0;
		m_mButtonReleased    = 0;
		m_mButtonHeld    = 0;
		
		if (bIsPlayerInputEnabled())
		{
			for (int index = 0; index < m_aCtrlMap.Length;index++) {
				// Activate has index 0, so its mask is 1.
				int maskedValue = 1 << index;
				// Axes take Unity's analog value, entries with a KeyCode are read by key, and the
				// rest are read as named Unity buttons.
				if (m_aCtrlMap[index].m_bIsAxis) {
					m_aCtrlMap[index].m_fAxis = Input.GetAxis(m_aCtrlMap[index].m_szUnityCtrlName);
				}
				else if (m_aCtrlMap[index].m_eKeyCode != KeyCode.None) {
					if (Input.GetKey(m_aCtrlMap[index].m_eKeyCode) == true)
					{
					}
					
					if (Input.GetKeyDown(m_aCtrlMap[index].m_eKeyCode) == true)
					{
						m_aCtrlMap[index].m_fAxis = 1;
					}
					else
					{
						m_aCtrlMap[index].m_fAxis = 0;
					}
				}
				else
				{
					if (Input.GetButton(m_aCtrlMap[index].m_szUnityCtrlName) == true)
					{
						m_aCtrlMap[index].m_fAxis = 1;
					}
					else
					{
						m_aCtrlMap[index].m_fAxis = 0;
					}
				}
				
				// Any nonzero value, even a negative axis, counts as held. It counts as a press
				// only if the bit was clear last frame, so a hold sets pressed for one frame only.
				if (m_aCtrlMap[index].m_fAxis != 0f) {
					m_mButtonHeld |= maskedValue;
					if ((m_mLastButtonHeld & maskedValue) == 0)
					{
						m_mButtonPressed |= maskedValue;
					}
				}
				else if (((m_mLastButtonPressed & maskedValue) != 0) || ((m_mLastButtonHeld & maskedValue) != 0))
				{
					m_mButtonReleased |= maskedValue;
				}
			}
		}
		else
		{
			// Zeroes the values so fGetAxis returns 0 while input is blocked.
			for (int index = 0; index < m_aCtrlMap.Length;index++) {
				m_aCtrlMap[index].m_fAxis = 0;
			}
		}
	}
	
	public float fGetAxis(EControl eCtrl)
	{
		return m_aCtrlMap[(int)eCtrl].m_fAxis;
	}
	
	public bool bCtrlJustPressed(EControl eCtrl)
	{
		return (m_mButtonPressed & (1 << (int)eCtrl)) != 0;
	}
	
	public bool bCtrlJustReleased(EControl eCtrl)
	{
		return (m_mButtonReleased & (1 << (int)eCtrl)) != 0;
	}
	
	public bool bCtrlPressed(EControl eCtrl)
	{
		return (m_mButtonHeld & (1 << (int)eCtrl)) != 0;
	}

	public void clearCtrl(EControl eCtrl)
	{
		// Clears the control's bit in all three masks until Update recomputes them.
		m_mButtonHeld &= ~(1<<((int)eCtrl&0x1f));
		m_mButtonPressed &= ~(1<<((int)eCtrl&0x1f));
		m_mButtonReleased &= ~(1<<((int)eCtrl&0x1f));
	}
}
