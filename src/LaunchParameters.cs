using System;

namespace MMORPGEngine
{
    ///   Dieses Modul enthält die LaunchParameters-Klasse, die Programmstartparameter einliest
    class LaunchParameters
    {
        #region Hilfsprozeduren

        /// <summary>
        /// liest einen Wert des entsprechenden Schlüssels aus der cmdline aus
        /// </summary>
        public static string GetLaunchParameter(string key, string cmdline)
        {
            string _value = "";
            // A key with nothing after it makes Substring throw, which yields "".
            try
            {
                int id;
                id = cmdline.IndexOf(key); // Anfang des key
                if (id < 0) // Schlüssel nicht vorhanden
                    return _value;
                // Skips the key plus one separator character; for "-a=1 -b=2" and key "-a" the
                // value starts at index 3.
                id = id + key.Length + 1; // Anfang des Wertes

                int end;
                // The value ends before the next " -"; in that example end is 4, so the result is
                // "1".
                end = cmdline.IndexOf(" -", id); // Finde das Ende des Wertes
                int length = 0;

                if (end > 0) // -1 = kein weiterer Parameter gefunden
                {
                    length = end - id;
                }
                else
                {
                    length = cmdline.Length - id;
                }
                _value = cmdline.Substring(id, length);
            }

            // Fehlerabfang -> Leerer rückgabewert wird zurück gegeben
            catch (Exception)
            {
            }

            return _value;
        }


        #endregion
    }
}
