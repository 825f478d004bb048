/// <summary>
/// Hands out rotating ids from a shared counter: each call adds one and wraps modulo 125, so the
/// first id is 4.
/// </summary>
public class StencilID : Singleton
{

	public int currentId = 3;

	public static int GetID()
	{
		Singleton.Get<StencilID> ().currentId ++;
		Singleton.Get<StencilID> ().currentId = Singleton.Get<StencilID> ().currentId % 125;

		return Singleton.Get<StencilID> ().currentId;
	}
}
