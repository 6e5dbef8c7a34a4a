namespace CashRegister.DradaRix.SelsaFen.Contract.Dto
{
    /// <summary>
    /// Informacje dotyczące pojedynczej pozycji paragonu
    /// </summary>
    public class ReceiptItem
    {
		/// <summary>
		/// Indeks towaru
		/// </summary>
		public string ProductIndex { get; set; }
		/// <summary>
		/// Nazwa produktu
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Klasyfikacja PKWiU dla produktu
		/// </summary>
		public string Pkwiu { get; set; }
		/// <summary>
		/// Stawka VAT
		/// </summary>
		public string VatRateFiscalCode { get; set; }
		/// <summary>
		/// Procentowa wartość stawki VAT
		/// </summary>
		public decimal VatRate { get; set; }
		/// <summary>
		/// Liczba opisująca ilość produktu
		/// </summary>
		public decimal Quantity { get; set; }
		/// <summary>
		/// Numer jednostki miary (od 0 do 15)
		/// </summary>
		public string MeasureUnit { get; set; }
		/// <summary>
		/// Cena produktu
		/// </summary>
		public decimal Price { get; set; }
		/// <summary>
		/// Kwota rabatu (wartość dodatnia), obniża cenę produktu. Jeżeli nie ma, to powinno być 0.0
		/// </summary>
		public decimal Discount { get; set; }
		/// <summary>
		/// Kwota Narzutu (wartość dodatnia), zwiększa cenę produktu. Jeżeli nie ma, to powinno być 0.0
		/// </summary>
		public decimal Value { get; set; }
    }
}
