/*
 * Rewrites the Lights section of Config.xml. When the context reports IsSolvonor, the whole
 * section is replaced by a fixed set of colour patterns and application-state mappings. For other
 * chains it only adds a default pattern list when mappings exist without patterns. It also adds an
 * IsReceiptOpen mapping that reuses the IsOpen pattern. The document is read from and saved
 * through the Configuration singleton, so Configuration must be initialised before Execute runs.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using ScoInstaller.UpdatesManager.Entities;
using ScoInstaller.UpdatesManager.Helpers;

namespace ScoInstaller.UpdatesManager.Updates
{
    [UpdateNumber(102)]
    public class Update0102 : IUpdate
    {
        /// <summary>
        /// This is the complete replacement Lights element, parsed anew on each call. Every Mapping
        /// names a pattern declared in the same fragment. For example, PaperEnding (priority 5) and
        /// FiscalPrinterError (priority 60) both use orange1, the blinking orange pattern, and
        /// IsReceiptOpen uses clear.
        /// </summary>
        private const string SolvonorLights =
            @"<Lights>
		<LightPatterns>
			<LightPattern>
				<Name>default</Name>
			</LightPattern>
			<LightPattern>
				<Name>clear</Name>
			</LightPattern>
			<LightPattern>
				<Name>red</Name>
				<Lights>
					<Light>
						<Color>Red</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>red1</Name>
				<Lights>
					<Light>
						<Color>Red</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>green</Name>
				<Lights>
					<Light>
						<Color>Green</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>green1</Name>
				<Lights>
					<Light>
						<Color>Green</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>orange</Name>
				<Lights>
					<Light>
						<Color>Orange</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>orange1</Name>
				<Lights>
					<Light>
						<Color>Orange</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>blue</Name>
				<Lights>
					<Light>
						<Color>Blue</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>blue1</Name>
				<Lights>
					<Light>
						<Color>Blue</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>yellow</Name>
				<Lights>
					<Light>
						<Color>Yellow</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>yellow1</Name>
				<Lights>
					<Light>
						<Color>Yellow</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
		</LightPatterns>
		<AppStateLightPatternMappings>
			<Mapping>
				<AppState>IsLocked</AppState>
				<Priority>0</Priority>
				<LightPattern>red</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>IsClosed</AppState>
				<Priority>500</Priority>
				<LightPattern>red</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>IsOpen</AppState>
				<Priority>600</Priority>
				<LightPattern>green</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>IsReceiptOpen</AppState>
				<Priority>700</Priority>
				<LightPattern>clear</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>PaperEnding</AppState>
				<Priority>5</Priority>
				<LightPattern>orange1</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>AgeVerification</AppState>
				<Priority>50</Priority>
				<LightPattern>orange1</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>AwaitingForAttendant</AppState>
				<Priority>100</Priority>
				<LightPattern>orange1</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>PaymentError</AppState>
				<Priority>110</Priority>
				<LightPattern>orange1</LightPattern>
			</Mapping>
			<Mapping>
				<AppState>FiscalPrinterError</AppState>
				<Priority>60</Priority>
				<LightPattern>orange1</LightPattern>
			</Mapping>
		</AppStateLightPatternMappings>
	</Lights>";

        /// <summary>
        /// This pattern list is inserted only for non-Solvonor files that have mappings but no
        /// LightPatterns element. Parsing it on each use means the inserted element is never shared
        /// between documents.
        /// </summary>
        private const string DefaultLightPatterns =
            @"		<LightPatterns>
			<LightPattern>
				<Name>green_blinking</Name>
				<Lights>
					<Light>
						<Color>Green</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>red_blinking</Name>
				<Lights>
					<Light>
						<Color>Red</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>Closed</Name>
				<Lights>
					<Light>
						<Color>Orange</Color>
					</Light>
					<Light>
						<Color>Red</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>green_on</Name>
				<Lights>
					<Light>
						<Color>Green</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>red_on</Name>
				<Lights>
					<Light>
						<Color>Red</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>Default</Name>
				<Lights>
					<Light>
						<Color>Green</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>HardAlarm</Name>
				<Lights>
					<Light>
						<Color>Green</Color>
					</Light>
					<Light>
						<Color>Red</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>Locked</Name>
				<Lights>
					<Light>
						<Color>Red</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>PulseAlarm</Name>
				<Pulse>250</Pulse>
				<Lights>
					<Light>
						<Color>Green</Color>
					</Light>
					<Light>
						<Color>Red</Color>
					</Light>
					<Light>
						<Color>Orange</Color>
					</Light>
				</Lights>
			</LightPattern>
			<LightPattern>
				<Name>SoftAlarm</Name>
				<Lights>
					<Light>
						<Color>Green</Color>
					</Light>
					<Light>
						<Color>Orange</Color>
						<Blinking>true</Blinking>
					</Light>
				</Lights>
			</LightPattern>
		</LightPatterns>";

        /// <summary>
        /// Mutates the live document held by Configuration in place, then saves it. A document with
        /// no root returns early and is not saved.
        /// </summary>
        public void Execute(UpdateContext context)
        {
            var xDocument = Configuration.Instance.GetXDocument();
            var rootElement = xDocument.Root;
            if (rootElement == null)
            {
                return;
            }

            // Takes the first direct Lights child of the root, or null when there is none.
            var lights = rootElement.XPathSelectElement("Lights");
            if (context.ChainNameHelper.IsSolvonor)
            {
                if (lights == null)
                {
                    // When there is no existing section, the fixed one is appended as the last
                    // child of the root.
                    rootElement.Add(XElement.Parse(SolvonorLights));
                }
                else
                {
                    // An existing section is discarded whole, including any local patterns or
                    // mappings, so running this again gives the same result.
                    lights.ReplaceWith(XElement.Parse(SolvonorLights));
                }
                
            }
            else
            {
                // The null-conditional leaves both lookups null when Lights is missing. The check
                // below then fails, and only the unchanged document is saved.
                var lightPatterns = lights?.XPathSelectElement("LightPatterns");

                var appStateLightPatternMappings = lights?.XPathSelectElement("AppStateLightPatternMappings");
                // Only files with mappings but no patterns are upgraded. If patterns already exist
                // nothing is added, so a rerun is harmless. A non-null mappings element also
                // proves that lights is non-null here.
                if (lightPatterns == null && appStateLightPatternMappings != null)
                {
                    lightPatterns = XElement.Parse(DefaultLightPatterns);
                    // AddFirst puts the patterns before the mappings, the same order as in the
                    // Solvonor fragment.
                    lights.AddFirst(lightPatterns);

                    // Scans every child, not only Mapping elements, and picks the first whose
                    // AppState text is exactly IsOpen, compared case-sensitively.
                    var openAppStateElement = appStateLightPatternMappings.Elements()
                        .FirstOrDefault(m => m.Element("AppState")?.Value == "IsOpen");
                    // The new mapping gets priority 700 and copies the IsOpen pattern name. For
                    // example, if IsOpen maps to green_on, IsReceiptOpen also maps to green_on. If
                    // IsOpen has no LightPattern child, the copy is an empty element. If no IsOpen
                    // mapping exists, nothing is added.
                    openAppStateElement?.AddAfterSelf(new XElement("Mapping",
                        new XElement("AppState", "IsReceiptOpen"),
                        new XElement("Priority", "700"),
                        new XElement("LightPattern", openAppStateElement.Element("LightPattern")?.Value)));
                }
            }
            
            // Saves even when nothing changed. The file is written only if Configuration was
            // initialised from a path.
            Configuration.Instance.Save(xDocument);
        }
    }
}
