	
public interface IState
{
	/**
	 * Used to inform the GameManager that state can be added to the lower stack
	 */
	bool isTransparent 		{ get; set; }
	
	bool stateEnabled		{ get; set; }
	
	void OnStart();
	
	void OnUpdate();
	
	void OnPause();
	
	void OnResume();
	
	void OnResume(object data);
	
	void OnEnd();
}
