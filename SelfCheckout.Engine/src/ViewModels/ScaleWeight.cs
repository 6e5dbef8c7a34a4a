using CashRegister.Base.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
	/// <summary>
	/// Encapsulates <see cref="Weight"/> with <see cref="Code"/> and <see cref="Message"/>.
	/// </summary>
	public class ScaleWeight
	{
		/// <summary>
		/// Initializes a new <see cref="ScaleWeight"/>.
		/// </summary>
		/// <param name="weight">Weight of object placed on scale.</param>
		/// <param name="code">Error code.</param>
		/// <param name="message">Message to be displayed aside weight.</param>
		public ScaleWeight( decimal weight, ScaleErrorCode code, string message )
		{
			Weight = weight;
			Code = code;
			Message = message;
		}

		/// <summary>
		/// Weight of object placed on scale.
		/// </summary>
		public decimal Weight { get; }
		/// <summary>
		/// Error code.
		/// </summary>
		public ScaleErrorCode Code { get; }
		/// <summary>
		/// Message to be displayed aside weight.
		/// </summary>
		public string Message { get; }

		/// <summary>
		/// Overriden equality, compares also <see cref="Weight"/> and <see cref="Code"/>.
		/// </summary>
		public override bool Equals( object other )
		{
			var b = other as ScaleWeight;
			if ( b == null )
			{
				return false;
			}

			return this.Weight == b.Weight && this.Code == b.Code && string.Equals( this.Message, b.Message );
		}

		/// <summary>
		/// Undefined <see cref="Equals(object)"/> part.
		/// </summary>
		public override int GetHashCode()
		{
			return ( ( Weight.GetHashCode() * 397 ) ^ (int)Code ) * 397 ^ ( Message != null ? Message.GetHashCode() : 0 );
		}
	}
}
