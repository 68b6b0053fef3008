using RSG.Exceptions;

namespace Gameplay.Carryables
{
	/// <summary>
	/// A request to the host that was refused or got no answer.
	/// </summary>
	public class DataRequestTimeout : PromiseException
	{
		public DataRequestTimeout(string message) : base(message)
		{
		}
	}
}
