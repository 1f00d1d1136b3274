/*
 * Entry point: creates the PawnGame, runs its loop and disposes the game when Run returns.
 */
namespace Avatar_Gold_Grab_Christmas
{
	static class Program
	{

		static void Main(string[] args)
		{
			using (PawnGame game = new PawnGame())
			{
				game.Run();
			}
		}
	}
}
