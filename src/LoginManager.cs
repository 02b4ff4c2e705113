/*
 * Runs the login and registration forms. OnGUI draws immediate-mode text fields over whichever
 * board m_isLogin selects, and it shows any pending error code once. MouseActions checks input on
 * button presses and calls ResourceManager.LoginUser or RegisterUser. WaitForNetwork then polls
 * loginStatus, either setting an error code for OnGUI to show or loading the loading scene. Error
 * codes set outside OnGUI are displayed and cleared on its next pass.
 */
using System.Collections;

using UnityEngine;

public class LoginManager : Manager {

	private GameObject m_registerBoard;
	private GameObject m_loginBoard;

	private GameObject m_register;
	private GameObject m_return;
	private GameObject m_registerError;
	private GameObject m_registerCloseError;

	private GameObject m_goToRegister;
	private GameObject m_login;
	private GameObject m_loginError;
	private GameObject m_loginCloseError;
	private bool m_isLogin;

	/// <summary>
	/// Codes: 0 means none. For login, 1 is an empty field and 2 is rejected credentials. For
	/// register, 1 is empty, 2 is a password mismatch, 3 is a bad email, and 4 and 5 map server
	/// statuses 2 and 3.
	/// </summary>
	private int m_registerErrorType;
	private int m_loginErrorType;

	/// <summary>
	/// Set to false while a request is pending; this greys out the fields and makes MouseActions
	/// ignore clicks.
	/// </summary>
	private bool m_enableGUI = true;

	private string m_loginUsername = string.Empty;
	private string m_loginPassword = string.Empty;

	private string m_registerUsername = string.Empty;
	private string m_registerPassword = string.Empty;
	private string m_registerPasswordRepeat = string.Empty;
	private string m_registerEmail = string.Empty;
	private string m_registerCode = string.Empty;

	void Start() {
		// Cleared here because LoadingManager's Update needs userReady to be true before it moves
		// on.
		ResourceManager.Instance.userReady = false;

		m_registerBoard = GameObject.Find("RegisterBoard");
		m_register = GameObject.Find("Register");
		m_return = GameObject.Find("Return");

		m_registerError = m_registerBoard.transform.Find("Error").gameObject;
		m_registerCloseError = m_registerBoard.transform.Find("CloseError").gameObject;

		m_loginBoard = GameObject.Find("LoginBoard");
		m_goToRegister = GameObject.Find("GoToRegister");
		m_login = GameObject.Find("Login");

		m_loginError = m_loginBoard.transform.Find("Error").gameObject;
		m_loginCloseError = m_loginBoard.transform.Find("CloseError").gameObject;

		// Starts on the login board, matching m_isLogin set to true below.
		m_loginBoard.SetActive(true);
		m_registerBoard.SetActive(false);

		m_isLogin = true;
	}

	void OnGUI() {
		// The layout scales with screen height in twelve cells. A 1080-pixel-high screen gives
		// cells of 90, fields of 270 × 36 and a font size of 18.
		float gridSize = Screen.height / 12.0f;
		float originX = Screen.width / 2.0f;
		float originY = Screen.height / 2.0f;
		float fieldWidth = 3.0f * gridSize;
		float fieldHeight = 0.4f * gridSize;

		// GUI.skin is shared, so these settings apply to every text field drawn.
		GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
		GUI.skin.textField.fontSize = Mathf.RoundToInt(Screen.height / 60.0f);

		GUI.enabled = m_enableGUI;

		if (m_isLogin) {
			switch (m_loginErrorType) {
			case 1:
				m_loginError.GetComponent<TextMesh>().text = "请填写用户名/密码";
				break;
			case 2:
				// Rejected credentials also wipe both fields before the message shows.
				m_loginUsername = string.Empty;
				m_loginPassword = string.Empty;
				m_loginError.GetComponent<TextMesh>().text = "用户名/密码不正确";
				break;
			}
			// Resetting to 0 shows the message once and reveals its close button.
			if (m_loginErrorType != 0) {
				m_loginCloseError.SetActive(true);
				m_loginErrorType = 0;
			}

			float loginX = -1.75f * gridSize + originX;
			float loginY = originY - 1.30f * gridSize;
			// Both login fields accept at most 15 characters.
			m_loginUsername = GUI.TextField(new Rect(loginX, loginY, fieldWidth, fieldHeight), m_loginUsername, 15);

			loginY = originY - 0.6f * gridSize;
			// "*"[0] is the mask character '*'.
			m_loginPassword = GUI.PasswordField(new Rect(loginX, loginY, fieldWidth, fieldHeight), m_loginPassword, "*"[0], 15);
		} else {
			switch (m_registerErrorType) {
			case 1:
				m_registerError.GetComponent<TextMesh>().text = "请填写所有信息";
				break;
			case 2:
				m_registerPassword = string.Empty;
				m_registerPasswordRepeat = string.Empty;
				m_registerError.GetComponent<TextMesh>().text = "密码不一致";
				break;
			case 3:
				m_registerError.GetComponent<TextMesh>().text = "邮箱格式不正确";
				break;
			case 4:
				m_registerError.GetComponent<TextMesh>().text = "注册码无效";
				break;
			case 5:
				m_registerError.GetComponent<TextMesh>().text = "用户名已经被占用";
				break;
			}
			if (m_registerErrorType != 0) {
				m_registerCloseError.SetActive(true);
				m_registerErrorType = 0;
			}

			float registerX = -1.0f * gridSize + originX;
			float registerY = originY - 2.35f * gridSize;
			m_registerUsername = GUI.TextField(new Rect(registerX, registerY, fieldWidth, fieldHeight), m_registerUsername, 15);

			registerY = originY - 1.75f * gridSize;
			m_registerPassword = GUI.PasswordField(new Rect(registerX, registerY, fieldWidth, fieldHeight), m_registerPassword, "*"[0], 15);

			registerY = originY - 1.15f * gridSize;
			m_registerPasswordRepeat = GUI.PasswordField(new Rect(registerX, registerY, fieldWidth, fieldHeight), m_registerPasswordRepeat, "*"[0], 15);

			registerY = originY - 0.55f * gridSize;
			// The email field allows 30 characters; the other register fields allow 15.
			m_registerEmail = GUI.TextField(new Rect(registerX, registerY, fieldWidth, fieldHeight), m_registerEmail, 30);

			registerY = originY + 0.05f * gridSize;
			m_registerCode = GUI.TextField(new Rect(registerX, registerY, fieldWidth, fieldHeight), m_registerCode, 15);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		if (!m_enableGUI) {
			return;
		}

		if (sender == m_login && eventString == "down") {
			// Only empty strings are refused, so whitespace-only input is sent.
			if (m_loginUsername == string.Empty || m_loginPassword == string.Empty) {
				m_loginErrorType = 1;
				return;
			}

			// The request starts first; WaitForNetwork then waits for loginStatus to change from
			// -1.
			ResourceManager.Instance.LoginUser(m_loginUsername, m_loginPassword);
			StartCoroutine("WaitForNetwork");
		}

        if (sender == m_goToRegister && eventString == "down") {
			m_goToRegister.GetComponent<OnCursorFocus>().Reset();
            m_registerBoard.SetActive(true);
            m_loginBoard.SetActive(false);
            // The register fields are cleared each time the form opens.
            m_registerUsername = string.Empty;
            m_registerPassword = string.Empty;
            m_registerPasswordRepeat = string.Empty;
            m_registerEmail = string.Empty;
            m_registerCode = string.Empty;

            m_isLogin = false;
        }

        if (sender == m_loginCloseError && eventString == "down") {
			m_loginError.GetComponent<TextMesh>().text = string.Empty;
			m_loginCloseError.SetActive(false);
        }

		if (sender == m_register && eventString == "down") {
			if (m_registerUsername == string.Empty ||
				m_registerPassword == string.Empty ||
				m_registerPasswordRepeat == string.Empty ||
				m_registerEmail == string.Empty ||
				m_registerCode == string.Empty) {
				m_registerErrorType = 1;
				return;
			}
			if (m_registerPassword != m_registerPasswordRepeat) {
				m_registerErrorType = 2;
				return;
			}
			if (!System.Text.RegularExpressions.Regex.IsMatch(m_registerEmail, @"\b[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,}\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
			{
				m_registerErrorType = 3;
				return;
			}

			ResourceManager.Instance.RegisterUser(m_registerUsername, m_registerPassword, m_registerEmail, m_registerCode);
			StartCoroutine("WaitForNetwork");
		}

		if (sender == m_return && eventString == "down") {
			m_return.GetComponent<OnCursorFocus>().Reset();
            m_loginBoard.SetActive(true);
            m_registerBoard.SetActive(false);
            // The login fields are cleared on return, just as the register fields are when that
            // form opens.
            m_loginUsername = string.Empty;
            m_loginPassword = string.Empty;
            m_isLogin = true;
        }

        if (sender == m_registerCloseError && eventString == "down") {
			m_registerError.GetComponent<TextMesh>().text = string.Empty;
			m_registerCloseError.SetActive(false);
        }
	}

	/// <summary>
	/// A loginStatus of -1 means pending. It is polled every 0.1 s, then read and reset to -1 for
	/// the next request.
	/// </summary>
	IEnumerator WaitForNetwork() {
		m_enableGUI = false;
		ResourceManager.Instance.waitingObject.SetActive(true);
		if (ResourceManager.Instance.loginStatus == -1) {
			do {
				yield return new WaitForSeconds(0.1f);
			} while (ResourceManager.Instance.loginStatus == -1);
		}
		ResourceManager.Instance.waitingObject.SetActive(false);

		int loginStatus = ResourceManager.Instance.loginStatus;
		ResourceManager.Instance.loginStatus = -1;

		// A positive status is a failure. Any login failure gives code 2. A register failure gives
		// 4 or 5 for statuses 2 or 3, and shows no message for other values. The GUI is enabled
		// again either way.
		if (loginStatus > 0) {
			ResourceManager.Instance.waitingObject.SetActive(false);
			if (m_isLogin) {    // login
                m_loginErrorType = 2;
            } else {            // register
				switch (loginStatus) {
				default:
					break;
				case 2:
					m_registerErrorType = 4;
					break;
				case 3:
					m_registerErrorType = 5;
					break;
				}
			}
			m_enableGUI = true;
		} else {
			// On success, isNewUser records whether this was a registration, and LoadingManager
			// then shows its registration text. m_enableGUI stays false while the scene changes.
			GameController.Instance.isNewUser = !m_isLogin;
			GameController.Instance.LoadScene("loading");
		}
	}
}
