using UnityEngine;

/// <summary>
/// Forwards Unity log output to Main.PTR.GA3.LogException, tagged with the current scene and level.
/// </summary>
public class LogRouter : MonoBehaviour {
	
	private void OnEnable() {
		Application.RegisterLogCallback(new Application.LogCallback(OnLog));
	}
	private void OnDisable() {
		// Passing null clears whatever log callback is registered, including one set by another
		// component.
		Application.RegisterLogCallback(null);
	}
	private void OnLog(string condition, string stackTrace, LogType type) {
		
		
		
		// Exceptions, errors and warnings are forwarded. Asserts and plain messages reach empty
		// handlers and are dropped.
		switch (type) {
		case LogType.Assert:         // The log type is an assert like from Debug.Assert
			LogAssert(condition, stackTrace);
			break;
		case LogType.Exception:      // The log type is an exception.
			LogException(condition, stackTrace);
			break;
		case LogType.Error:          // The log type is an error.
			LogError(condition, stackTrace);
			break;
		case LogType.Warning:        // The log type is a warning.
			LogWarning(condition, stackTrace);
			break;
		case LogType.Log:            // The log type is a message.
			LogMessage(condition, stackTrace);
			break;
		}
	}

	private void LogAssert(string condition, string stackTrace) {
	}

	private void LogException(string condition, string stackTrace) {
		Main.PTR.GA3.LogException("Scene : " + Main.PTR.m_Scene + "  Level : " + Main.PTR.m_Level + "  Condition : " + condition + "  StackTrace : " + stackTrace, true);
	}
	  
	private void LogError(string condition, string stackTrace) {
		Main.PTR.GA3.LogException("Scene : " + Main.PTR.m_Scene + "  Level : " + Main.PTR.m_Level + "  Condition : " + condition + "  StackTrace : " + stackTrace, true);
	}

	private void LogWarning(string condition, string stackTrace) {
		Main.PTR.GA3.LogException("Scene : " + Main.PTR.m_Scene + "  Level : " + Main.PTR.m_Level + "  Condition : " + condition + "  StackTrace : " + stackTrace, true);
	}

	private void LogMessage(string condition, string stackTrace) {
	}
}
