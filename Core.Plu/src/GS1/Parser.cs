/*
 * Parses a GS1 element string into a CodeContext using the shared ConfigData. It repeatedly cuts a
 * section off the front of the code, first by a known AI handler, then by a fixed-length prefix,
 * else up to the split character, until fewer than two characters remain. A complete parse runs
 * the configured validators. The result is marked for sale when it holds a 14-character GTIN whose
 * check digit matches.
 */
using System;
using Core.Plu.GS1.Configuration;
using Core.Tools;

namespace Core.Plu.GS1
{
    internal class Parser
    {
        private readonly ConfigData configData = Config.Instance.ConfigData;

        public CodeContext Parse(string plu)
        {
            return Parse(plu, false);
        }

        internal CodeContext Parse(string plu, bool throwUnexpectedExceptions)
        {
            // The flags start optimistic and are cleared when parsing throws; IsForSale is
            // computed at the end.
            var result = new CodeContext
            {
                IsGs1Compilant = true,
                ParsedSuccessfully = true,
                IsForSale = false
            };
            string tail = plu;
            try
            {
                if (string.IsNullOrEmpty(plu))
                    throw new InvalidGs1PluException();


                // A string with no letter or digit is rejected before the section loop.
                bool containsValidChars = false;
                foreach (char c in plu)
                    containsValidChars |= char.IsLetterOrDigit(c);
                if (!containsValidChars)
                    throw new InvalidGs1PluException();


                do
                {
                    int sectionLength = 0;
                    string codeTailTmp = tail;
                    // Prefixes are tried shortest first and the first registered AI wins; its
                    // handler sets sectionLength and may fill result.
                    CheckPrefixes(tail, (prefix) =>
                    {
                        ISectionHandler sectionHandler;
                        if (configData.TryGetKnownAiHandler(prefix, out sectionHandler))
                        {
                            sectionHandler.OnParseTail(codeTailTmp, result, out sectionLength);
                            return true;
                        }
                        return false;
                    });

                    // A fixed-length prefix is only skipped over; its data is not parsed into the
                    // context.
                    if (sectionLength == 0)
                    {
                        var tmpTail = tail;
                        CheckPrefixes(tail, prefix =>
                        {
                            int length;
                            if (configData.TryGetFixedLengthPrefix(prefix, out length))
                            {
                                sectionLength = prefix.Length + length;
                                // throw an exception if the code is too short for this prefix.
                                if (tmpTail.Length < sectionLength) throw new InvalidGs1PluException();
                                return true;
                            }
                            return false;
                        });
                    }

                    if (sectionLength == 0)
                    {
                        // Text under no registered prefix is skipped up to the split character, or
                        // the whole tail is skipped when none is found.
                        sectionLength = tail.IndexOf(Config.SplitChar);
                    }

                    if (sectionLength < 0)
                    {
                        sectionLength = tail.Length;
                    }
                    // skip multiple split characters
                    while (sectionLength < tail.Length && tail[sectionLength] == Config.SplitChar) sectionLength++;

                    if (sectionLength < tail.Length) //odecita od celkove pozice jiz zpracovanou delku
                        tail = tail.Substring(sectionLength);
                    else
                        tail = string.Empty;
                } while (tail.Length >= 2);

                // A single leftover character cannot be a section, so it makes the code invalid; a
                // one-character input, however, is taken whole in the first pass.
                if (!string.IsNullOrEmpty(tail))
                    throw new InvalidGs1PluException();



                // Validators only lower IsGs1Compilant; ParsedSuccessfully stays true.
                result.IsGs1Compilant = configData.Validate(result);
            }
            catch (InvalidGs1PluException)
            {
                result.IsGs1Compilant = false;
                result.ParsedSuccessfully = false;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and is rethrown only when
                // throwUnexpectedExceptions is set.
                Log.Instance.LogError("Gs1Parser: Gs1Plu {0} parse exception : {1}", plu, ex.Message);
                result.IsGs1Compilant = false;
                result.ParsedSuccessfully = false;
                if (throwUnexpectedExceptions) throw;
            }

            result.IsForSale = result.ParsedSuccessfully && !string.IsNullOrEmpty(result.Gtin) && result.Gtin.Length == 14 &&
                               PluTools.GetEanControlDigitOmmitingLastChar(result.Gtin) == result.Gtin[13];
            return result;
        }

        private void CheckPrefixes(string currentTail, Func<string, bool> checkPrefix)
        {
            // Probes prefix lengths from 2 up to MaxRegisteredPrefixLength that fit in the tail,
            // stopping once checkPrefix returns true.
            for (int i = 2; i <= configData.MaxRegisteredPrefixLength; i++)
                if (currentTail.Length >= i)
                {
                    var prefix = currentTail.Substring(0, i);
                    if (checkPrefix(prefix)) return;
                }
        }
    }
}
