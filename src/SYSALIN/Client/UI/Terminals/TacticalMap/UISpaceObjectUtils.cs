/*
 * Formats a distance in metres as a label: above 1000 in kilometres with one decimal, otherwise in
 * whole metres, using the current culture's number format and one shared StringBuilder.
 */
using UnityEngine;
using Unity.Mathematics;
using System.Text;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
	public static class UISpaceObjectUtils
    {
        public const float METERS_TO_KILOMETER_DIVISION = 1000.0f;
        public const string METER_FORMAT = "N0";
        public const string METER_LABEL = " m";
        public const string KILOMETER_FORMAT = "N1";
        public const string KILOMETER_LABEL = " km";

        public static StringBuilder sb = new StringBuilder();

        public static string GetDistanceLabel(float distance){

            // Exactly 1000 stays in metres. Example: 1500 gives "1.5 km" and 1000 gives "1,000 m"
            // under an English culture.
            if(distance > 1000.0f){
                sb.Clear();
                sb.Append((distance / METERS_TO_KILOMETER_DIVISION).ToString("N1"));
                sb.Append(" km");
                return sb.ToString();
            }

            sb.Clear();
            sb.Append(distance.ToString("N0"));
            sb.Append(" m");
            return sb.ToString();
        }   
    }
}
