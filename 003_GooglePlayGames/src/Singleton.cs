/// <summary>
/// A plain class with one instance, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new T ();
			return instance;
		}
	}
}
