using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour
{
	private 		static	MenuController 			s_Instance;		//Regular singleton patten.
	
	//the current page we are on and how to exit it.
	private MenuBase			m_currentPage;		//The current menu we are on. (Ex: TitleMenu, MainMenu, OptionMenu, etc...)
	private TitleMenu			m_titleMenu 	= new TitleMenu();
	private MainMenu			m_mainMenu 		= new MainMenu();
	private PauseMenu			m_pauseMenu 	= new PauseMenu();
	private OptionsMenu			m_optionsMenu 	= new OptionsMenu();
	private CreditsMenu			m_creditsMenu 	= new CreditsMenu();
	private LevelSelectMenu 	m_LevelSelectMenu = new LevelSelectMenu();
	/// <summary>
	/// The last item is the visible page; popping shows the one below.
	/// </summary>
	private ArrayList			m_aMenuStack = new ArrayList();	//a stack of menus. (Like a history of menus)
	private static bool m_bMenusAllowed = false;
	
	private 		float 					m_fSavedTimeScale;
	public			GUISkin					m_skin;	//Unity Skin
	private			bool					m_bGamePlayPaused;
	
	
	public static MenuController instance
	{
		get
		{
			if (s_Instance == null)
			{
				// Looked up in the scene once and cached.
				s_Instance = FindObjectOfType(typeof(MenuController)) as MenuController;
			}
			return s_Instance;
		}
	}
	
	void Start()
	{
//Time.timeScale is a global variable in Unity. When it's 1.0f it means time goes by normal otherwise all time is set to the fraction of time.
//So setting time to 0.5f will make everything move at the speed of half speed. While 0.0f will make it so the game is paused.

		Time.timeScale = 1.0f;
		// Running speed is restored in case an earlier scene left time scaled.
		m_bGamePlayPaused = false;
	}	
	
	public void vSetupFrontEnd()
	{
		setMenusAllowed(false);
		//Push title menu on to the stack
		PushMenu(m_titleMenu);
	}
	
	public void vSetupInGame()
	{
		setMenusAllowed(true);
	}
	
	public static void setMenusAllowed(bool bAllowed)
	{
		m_bMenusAllowed = bAllowed;
	}
	
	public bool getMenusAllowed()
	{
		return m_bMenusAllowed;
	}
	
	public bool bGamePlayPaused()
	{
		return m_bGamePlayPaused;
	}
	
	private void PopMenu()
	{
		m_currentPage = null;
		
		if (m_aMenuStack.Count > 0)
		{
			// Drops the top page; the page under it becomes current if one remains.
			m_aMenuStack.RemoveAt(m_aMenuStack.Count-1);	
		}
		
		if (m_aMenuStack.Count > 0)
		{
			m_currentPage = (MenuBase)m_aMenuStack[m_aMenuStack.Count-1];
		}
	}
	
	private void PushMenu(MenuBase newMenu)
	{
		m_aMenuStack.Add(newMenu);
		m_currentPage = newMenu;
		// Each page must know its controller before it draws, since its buttons call back into it.
		m_currentPage.setController(this);
	}
	
	private void LateUpdate()
	{
	}
	
	private void OnGUI()
	{
		if (m_currentPage != null)
		{
			{
				m_currentPage.BeginMenuPage();
				m_currentPage.OnGUI();
				// The page can pop itself during OnGUI, leaving no current page; EndMenuPage is
				// then skipped.
				if (m_currentPage != null)
					 m_currentPage.EndMenuPage();
				return;
			}
		}
	}	
	
	private void PauseGame()
	{
		m_bGamePlayPaused = true;
		//Disable input.
		GameSystem.PauseGame(true);
	}
	
	private void UnPauseGame()
	{
		m_bGamePlayPaused = false;
		//Enable input.
		GameSystem.PauseGame(false);
	}
	
	private class MenuBase
	{
		protected			MenuController 	m_MenuController;
		
		public MenuBase()
		{
		}
		
		public void setController(MenuController _MenuController)
		{
			m_MenuController = _MenuController;
		}
		
		public enum PageState
		{
			e_Intro,
			e_Idle,
			e_outtro
		};

		public PageState m_ePageState;
		
		public void start()
		{
			m_ePageState = PageState.e_Intro;
		}
		
		public void LateUpdate()
		{
		}
		
		public virtual void BeginMenuPage()
		{
			int width = 200;
			int height = 200;
			// Draws a centred area of 200 by 200 pixels.
			GUILayout.BeginArea(new Rect((Screen.width - width)/2, (Screen.height - height)/2, width, height));

		}
		
		public virtual void OnGUI()
		{
			// Default body for pages that do not override it; it only offers a way back.
			GUILayout.Label("Menu not implemented");
			if (GUILayout.Button("Back"))
			{
				m_MenuController.PopMenu();
			}
		}
		
		public virtual void EndMenuPage()
		{
			GUILayout.EndArea();
		}
	}

	private class TitleMenu : MenuBase
	{
		public TitleMenu()
		{
		}
		
		public override void OnGUI()
		{
			if(GUILayout.Button("Start"))
			{
				m_MenuController.PushMenu(m_MenuController.m_mainMenu);
			}
		}
	}

	private class MainMenu : MenuBase
	{
		public MainMenu()
		{
		}
		
		public override void OnGUI()
		{
			if(GUILayout.Button("New Game"))
			{
				GameSystem.LoadLevel("Example");
			}
			
			if(GUILayout.Button("Level Select"))
			{
				m_MenuController.PushMenu(m_MenuController.m_LevelSelectMenu);
			}
			
			if(GUILayout.Button("Options"))
			{
				m_MenuController.PushMenu(m_MenuController.m_optionsMenu);
			}
			
			if(GUILayout.Button("Credits"))
			{
				m_MenuController.PushMenu(m_MenuController.m_creditsMenu);
			}
		}
	}
	
	private class LevelSelectMenu : MenuBase
	{
		public LevelSelectMenu()
		{
		}
		
		public override void OnGUI()
		{
			if(GUILayout.Button("Example"))
			{
				GameSystem.LoadLevel("Example");
			}
			
			if(GUILayout.Button("Level_Test"))
			{
				GameSystem.LoadLevel("Level_Test");
			}

			if(GUILayout.Button("Back"))
			{
				m_MenuController.PopMenu();
			}
		}
	}
	
	private class PauseMenu : MenuBase
	{
		public PauseMenu()
		{
		}
		
		public override void OnGUI()
		{
			if(GUILayout.Button("Resume"))
			{
				m_MenuController.PopMenu();
			}
			
			if(GUILayout.Button("Options"))
			{
				m_MenuController.PushMenu(m_MenuController.m_optionsMenu);
			}
			
			if(GUILayout.Button("Quit"))
			{
				GameSystem.LoadLevel("FrontEnd");
			}
		}
	}
	
	private class OptionsMenu : MenuBase
	{
		public OptionsMenu()
		{
		}
	}
	
	private class CreditsMenu : MenuBase
	{
		public CreditsMenu()
		{
		}
	}
};
