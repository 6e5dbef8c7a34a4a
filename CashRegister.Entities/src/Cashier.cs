namespace CashRegister.Entities
{
	/// <summary>
	/// A cashier, known by login; two instances with the same login are the same cashier.
	/// </summary>
	public class Cashier
	{
		public Cashier(string login, string name)
		{
			Login = login;
			Name = name;
		}

		public string Login { get; private set; }

		public string Name { get; private set; }

		public override bool Equals(object obj)
		{
			var other = obj as Cashier;
			return other != null && other.Login == Login;
		}

		public override int GetHashCode()
		{
			return Login == null ? 0 : Login.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", Name, Login);
		}
	}
}
