/// <summary>
/// Pairs a BGM type with an integer duration for queuing.
/// </summary>
public class BGMQueueDC
{
	public AudioBGMType bgmType;
	public int duration;
	
	public BGMQueueDC ()
	{
	}
}
