/*
 * Experience of what the player eats that was not killed.
 */
public class SPAWN_TYPE
{
	public const int CARRION = Constants.carrionExp;
}
