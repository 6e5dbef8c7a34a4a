/*
 * Reads a PLU mask configuration from an XML stream through ImportParser, with one node handler
 * per element name. The Masks section fills a shared table from mask id to pattern, which
 * MaskDefinitions look up. Each finished Mask definition becomes a PluMask appended to a shared
 * list. When the configuration element ends, the list is sorted by priority and, if requested,
 * installed as the default; ReadConfigFromFile then wraps the same list with its single default
 * weight mask.
 */
using System;
using System.Collections;
using System.Globalization;
using Core.Import;
using Core.Resources;
using System.IO;

namespace Core.Plu.Import
{
	public class PluConfigurationReader
	{
        private delegate void OnMaskDefinitionParsed(PluMask mask);
        private delegate void OnMaskInDictionaryParsed(string id, string value);

	    /// <summary>
	    /// Orders masks by ascending Priority, so after sorting FindMaskForPlu tries the smallest
	    /// number first. Two distinct masks with equal priority make the sort throw and abort the
	    /// whole read; the reference check stops an element compared with itself from counting as a
	    /// duplicate.
	    /// </summary>
	    private class PluMaskComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				PluMask mask1 = (PluMask)x;
				PluMask mask2 = (PluMask)y;

				int priorityDifference = mask1.Priority - mask2.Priority;
				if (priorityDifference == 0 && !ReferenceEquals(mask1, mask2))
				    throw new Exception(EnglishResources.GetString("Core.Plu.PriorityMustBeUnique", new object[0])); // to jest bug w plikach itp włącza się tylko gdy ktoś popsuje plik konfiguracyjny - dając dwa pluy z tym samym priorytetem
				return priorityDifference;
			}
		}

		/// <summary>
		/// Handles one configuration element: owns the mask list and the id-to-pattern table, and
		/// hands the same instances to both child section handlers.
		/// </summary>
		internal class PluConfigurationHandler : BaseNodeHandler
		{
            private ArrayList pluMasks;

            private bool saveAsDefaultConfig;

			public PluConfigurationHandler(bool saveAsDefaultConfig)
			{
                this.saveAsDefaultConfig = saveAsDefaultConfig;
				Hashtable maskPairs = new Hashtable();
                pluMasks = new ArrayList();
				RegisterNodeHandler("Masks", new MaskDictionaryHandler(maskPairs));
				RegisterNodeHandler("MaskDefinitions", new MaskDefinitionsHandler(maskPairs, pluMasks));
			}

			public override void OnEndNode()
			{
				base.OnEndNode();
                // Sorting waits until every child element is done, so definitions may appear in
                // any priority order in the file.
                PluMasks.Sort(new PluMaskComparer());
                if (saveAsDefaultConfig)
                {
				    // GetDefaultWeightMask runs before SetDefaultConfig, so a duplicate default
				    // weight mask throws and the previous default stays installed. Otherwise the
				    // default is replaced here, before ReadConfigFromFile returns.
				    PluConfigurationManager.Instance.SetDefaultConfig(new PluConfiguration(pluMasks, PluConfigurationReader.GetDefaultWeightMask(pluMasks)));
				}
			}

			public ArrayList PluMasks
			{
				get
				{
					return pluMasks;
				}
			}
		}

		private class SavePluConfigHandler : BaseNodeHandler
		{
			public SavePluConfigHandler(bool saveAsDefaultConfig)
			{
				PluConfigurationHandler handler = new PluConfigurationHandler(saveAsDefaultConfig);
				RegisterNodeHandler("SavePluConfig", handler);
				config = handler;
			}

			public ArrayList PluMasks
			{
				get
				{
					return config.PluMasks;
				}
			}
			PluConfigurationHandler config;
		}

		private class MaskDefinitionsHandler : BaseNodeHandler
		{
			private ArrayList pluMasks;

			public MaskDefinitionsHandler(Hashtable maskDictionary, ArrayList pluMasks)
			{
				this.pluMasks = pluMasks;
                RegisterNodeHandler("Mask", new MaskDefinitionHandler(maskDictionary, AddMaskDefinition));
			}

			private void AddMaskDefinition(PluMask mask)
			{
				pluMasks.Add(mask);
			}
		}
		
		
		/// <summary>
		/// Collects one mask definition from its maskid and priority values and its Features and
		/// ExtendMasks children; the same instance and tables are reused for each Mask element.
		/// </summary>
		private class MaskDefinitionHandler : BaseNodeHandler
		{
			private OnMaskDefinitionParsed onMaskDefinitionParsed;
			private Hashtable maskDictionary;
			private string maskValue;
			private int priority;
			private Hashtable features;
			private Hashtable extentionMasks;

			public MaskDefinitionHandler(Hashtable maskDictionary, OnMaskDefinitionParsed onMaskDefinitionParsed)
			{
				this.maskDictionary = maskDictionary;
				this.onMaskDefinitionParsed = onMaskDefinitionParsed;
				features = new Hashtable();
				extentionMasks = new Hashtable();
				RegisterNodeHandler("ExtendMasks", 
					new ExtentionMasksHandler(maskDictionary, extentionMasks));
				RegisterNodeHandler("Features", new FeaturesHandler(features));
			}
			
			public override bool HasValueSetter(string nodeName)
			{
				return nodeName == "maskid" 
					|| nodeName == "priority";
			}
			
			public override void SetValue(string nodeName, string value)
			{
				if( nodeName == "maskid" )
				{
					// The pattern is looked up when the id arrives, so the Masks section must
					// already be parsed. An unknown id gives null, and the PluMask constructor
					// then throws when uppercasing it.
					maskValue = (string)maskDictionary[value];
				}
				else if( nodeName == "priority" )
				{
					priority = int.Parse(value, CultureInfo.InvariantCulture);
				}
			}

			public override void OnEndNode()
			{
				// The tables are cloned because these same instances are cleared right after and
				// refilled by the next Mask element.
				PluMask mask = new PluMask(maskValue, priority, (Hashtable)features.Clone(), (Hashtable)extentionMasks.Clone());
				onMaskDefinitionParsed(mask);
				features.Clear();
				extentionMasks.Clear();
			}
		}

		private class FeaturesHandler : BaseNodeHandler
		{
			public FeaturesHandler(Hashtable features)
			{
				RegisterNodeHandler("Feature", new FeatureHandler(features));
			}
		}

		/// <summary>
		/// Builds one PluFeature and stores it in the shared table under its name, so a repeated
		/// name replaces the earlier feature.
		/// </summary>
		private class FeatureHandler: BaseNodeHandler
		{
			private Hashtable features;
			private string featureValue;
			private string featureName;

			public FeatureHandler(Hashtable features)
			{
				this.features = features;
			}

			public override bool HasValueSetter(string nodeName)
			{
				return true;
			}
			
			public override void SetValue(string nodeName, string value)
			{
				if( nodeName == "name" )
				{
					featureName = value;
				}
				else if( nodeName == "value" )
				{
					featureValue = value;
				}
			}

			public override void OnEndNode()
			{
				PluFeature feature;
				
				if (featureValue != null)
				{
					feature = new PluFeature(featureName, featureValue);
				}
				else
				{ 
					feature = new PluFeature(featureName);
				}
				features[feature.Name] = feature;
				// Cleared so that a following Feature without a value does not inherit this one's
				// value.
				featureValue = null;
			}
		}

		private class ExtentionMasksHandler : BaseNodeHandler
		{
			public ExtentionMasksHandler(Hashtable maskDictionary, Hashtable extentionMasks)
			{
				RegisterNodeHandler("Mask", new ExtentionMaskHandler(maskDictionary, extentionMasks));
			}
		}

		/// <summary>
		/// Records one target pattern under its type name, such as the full, db or weight names
		/// PluMask uses, resolving the pattern through the shared dictionary; a repeated type
		/// replaces the earlier entry.
		/// </summary>
		private class ExtentionMaskHandler : BaseNodeHandler
		{
			private Hashtable maskDictionary;
			private Hashtable extentionMasks;
			private string maskValue; 
			private string maskName;

			public ExtentionMaskHandler(Hashtable maskDictionary, Hashtable extentionMasks)
			{
				this.maskDictionary = maskDictionary;
				this.extentionMasks = extentionMasks;
			}
			
			
			public override bool HasValueSetter(string nodeName)
			{
				return true;
			}
			
			public override void SetValue(string nodeName, string value)
			{
				if( nodeName == "type" )
				{
					maskName = value;
				}
				else if( nodeName == "id" )
				{
					maskValue = (string)maskDictionary[value];
				}
			}

			public override void OnEndNode()
			{
				PluExtentionMask extentionMask = new PluExtentionMask(maskName, maskValue);
				extentionMasks[extentionMask.Name] = extentionMask;
			}
		}

		/// <summary>
		/// Fills the shared id-to-pattern table. Hashtable.Add throws ArgumentException on a
		/// repeated id, so dictionary ids must be unique.
		/// </summary>
		private class MaskDictionaryHandler : BaseNodeHandler
		{
			private Hashtable maskDictionary;
			
			public MaskDictionaryHandler(Hashtable maskDictionary)
			{
				this.maskDictionary = maskDictionary;
                RegisterNodeHandler("Mask", new MaskPositionInDictionaryHandler(AddMaskToDictionary));
			}
			
			private void AddMaskToDictionary(string id, string value)
			{
				maskDictionary.Add(id, value);
			}
		}

		private class MaskPositionInDictionaryHandler : BaseNodeHandler
		{
			private OnMaskInDictionaryParsed onMaskInDictionaryParsed;
			private string id;
			private string _value;

			public MaskPositionInDictionaryHandler(OnMaskInDictionaryParsed onMaskInDictionaryParsed)
			{
				this.onMaskInDictionaryParsed = onMaskInDictionaryParsed;
			}
			
			public override bool HasValueSetter(string nodeName)
			{
				return true;
			}
			
			public override void SetValue(string nodeName, string value)
			{
				if( nodeName == "id" )
				{
					id = value;
				}
				else if( nodeName == "value" )
				{
					_value = value;
				}
			}

			public override void OnEndNode()
			{
				onMaskInDictionaryParsed(id, _value);
			}

		}

		/// <summary>
		/// Scans the whole list instead of stopping at the first hit, so that a second flagged mask
		/// is caught; null means no mask has the feature.
		/// </summary>
		private static PluMask GetDefaultWeightMask(ArrayList pluMasks)
		{
            PluMask result = null;
            
			foreach (PluMask maskToCheck in pluMasks)
			  // jesli jest więcej niż jedna wartość default weight mask wywołuję wyjątek
			{
				if (maskToCheck.HasFeature("default_weight_mask"))
				{
					if (result != null)
					{
						throw new Exception(EnglishResources.GetString("Core.Plu.DefaultWeightMaskMustBeUnique", new object[0]));
					}
					result = maskToCheck;
				}
			}
			return result;
		}

        /// <summary>
        /// Parses with an ImportLog created with MessageKinds.None and returns a fresh
        /// PluConfiguration over the sorted list. With saveAsDefaultConfig, the handler also
        /// installs its own PluConfiguration over the same list during parsing.
        /// </summary>
        public PluConfiguration ReadConfigFromFile(Stream stream, bool saveAsDefaultConfig)
		{
            ImportParser parser = new ImportParser(new ImportLog(Core.Tools.MessageKinds.None));
			SavePluConfigHandler handler = new SavePluConfigHandler(saveAsDefaultConfig);

			parser.ParseStream(stream, handler);
            return new PluConfiguration(handler.PluMasks,
                PluConfigurationReader.GetDefaultWeightMask(handler.PluMasks));
		}
    }
}
