using Core.Plu.DecodingPolicies;
using Core.Plu.GS1;
using Core.Types;
using System;

namespace Core.Plu {
	/// <summary>
	/// Thin wrapper: every property and method forwards to the decoding policy chosen at
	/// construction, so behaviour differs only by the policy.
	/// </summary>
	public class Plu {
		[NotNull]
		private readonly IDecodingPolicy decodingPolicy;

		/// <summary>
		/// Without a symbology the facade is given null and has to choose the policy from the text
		/// alone.
		/// </summary>
		public Plu([NotNull]string plu) {
			decodingPolicy = DecodingPolicySelectionFacade.Create(plu, null);
		}

		public Plu([NotNull]string plu, BarCodeSymbology symbology) {
			decodingPolicy = DecodingPolicySelectionFacade.Create(plu, symbology);
		}

		/// <summary>
		/// Lets tools inject a policy directly, as GetWeightPluFromString and CreateUnknownPlu do.
		/// </summary>
		internal Plu([NotNull]IDecodingPolicy decodingPolicy) {
			this.decodingPolicy = decodingPolicy;
		}

		public bool HasType{
			get{
				return decodingPolicy.HasType;
			}
		}

		public PluType Type{ 
			get{ 
				return decodingPolicy.Type;
			}
		}

		[NotNull]
		public string DBPlu{ 
			get{ 
				return decodingPolicy.DbPlu;
			}
		}

		[NotNull]
		public string FullPlu{ 
			get{ 
				return decodingPolicy.FullPlu;
			}
		}

		/// <summary>
		/// Zwraca plu bez jakichschlwiek skanerowych znakow kontrolnych; jest to oryginal tego co skaner odczytal.
		/// 
		/// Przyklad: skaner odczytał 2908CCCCCC. Wtedy plu.OriginalPlu == "2908CCCCCC"
		/// 
		/// Note:
		///	Prosze nie uzywac tego pola, chyba ze mamy naprawde dobry powod, np:
		///		chcemy zapisac jakies pluy orginalne w logach, bo wyswietlanie ich w jakims interfejsie / w bazie moze
		///		zwrocic jakies nieprzyjemne niespodzianki w stylu znak "\n" ktory wiesza jakis parser
		/// </summary>
		[NotNull]
		public string OriginalPlu{
			get{
				return decodingPolicy.OriginalPlu;
			}
		}

		[Core.Types.PureAttribute, Core.Types.ContractAnnotationAttribute("=>true,pluFeature:notnull; =>false, pluFeature:null")]
		public bool TryGetFeature(string featureToCheck, out PluFeature pluFeature) {
			return decodingPolicy.TryGetFeature(featureToCheck,out pluFeature);
		}

		public bool HasValue{
			get{
				return decodingPolicy.HasValue;
			}
		}

		public bool HasWeight{
			get{
				return decodingPolicy.HasWeight;
			}
		}

		public Decimal2 GetValue(){
			return decodingPolicy.GetValue();
		}

		public Decimal3 GetWeight(){
			return decodingPolicy.GetWeight();
		}

		public bool IsValid{
			get{
				return decodingPolicy.IsValid;
			}
		}

		[NotNull]
		public CodeContext Gs1Data {
			get {
				return decodingPolicy.Gs1Data;
			}
		}

		/// <summary>
		/// Equality and hash both use FullPlu only, so two scans decoding to the same full code
		/// count as equal even if their original text differs.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is Plu))
				return false;
			return FullPlu == ((Plu)obj).FullPlu;
		}

		public override int GetHashCode() {
			return FullPlu.GetHashCode();
		}
	}
}
