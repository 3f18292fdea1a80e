/// <summary>
/// Lets an implementer accept an animation selector of any value type T.
/// </summary>
public interface ICharacterAnimation<T>
where T : struct	{
	void setAnimation(T type);
}
