using UnityEngine;

/// <summary>
/// When you need certain amount of control over the states
/// </summary>
public interface IController  {
	bool isInitialized { get; set; }
    bool isRunning { get; set; }

    void Initialize();

	void StartState();

    void UpdateState();

    void StopState();

	void DrawGUI();

    void Destroy();
}
