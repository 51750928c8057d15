/*
 * Pulls the value of a -name=value switch out of one space-joined argument string, matching the
 * name without regard to case and returning an empty string when the switch is absent.
 */
using System;

namespace MMORPGEngine
{
    public class LaunchParameters
    {
        public static string GetLaunchParameter(string sParameter, string sText)
        {
                if (sText.ToLower().IndexOf(sParameter.ToLower() + "=") > -1)
                {
                       int PositionVariableName = sText.ToLower().IndexOf("-" + sParameter.ToLower());
                       if (PositionVariableName > -1)
                       {
                            int  PositionSubStringStart = sText.IndexOf('=', PositionVariableName) + 1;
                            // A value counts as quoted only if a double quote sits right after the
                            // '='; it then runs to the next quote, e.g. -name="A B" gives A B.
                            bool WertInAnfuehrungszeichen = sText.IndexOf('"', PositionSubStringStart) == PositionSubStringStart;
                            PositionSubStringStart += WertInAnfuehrungszeichen ? 1 : 0;      // hinter das öffnende "
                            int PositionSubStringLenght = WertInAnfuehrungszeichen ? sText.IndexOf('"',  PositionSubStringStart) - PositionSubStringStart : 0;
                            string strNewText = sText.Substring(PositionSubStringStart, PositionSubStringLenght);

                            Console.WriteLine(strNewText);
                                                
                            if (strNewText.CompareTo("") == 0)
                            {
                                PositionSubStringStart = sText.IndexOf('=', PositionVariableName) + 1;
                                // Unquoted values run up to the next space, e.g. in "-name=Hero "
                                // '=' is at 5 and the space at 10, so the length is 10-5-1 = 4 and
                                // the result is Hero.
                                PositionSubStringLenght = (sText + " ").IndexOf(' ', PositionSubStringStart + 1) - sText.IndexOf('=', PositionVariableName) - 1;
                            }

                            return sText.Substring(PositionSubStringStart, PositionSubStringLenght);
                        }
                }
                return "";
        }

    }
     
}
