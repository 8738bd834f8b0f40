// Stand-in for Firebase.Analytics.Parameter (Firebase SDK): an event parameter's name and value as text.
using System.Globalization;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string Name, Value;

        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue.ToString(CultureInfo.InvariantCulture); }
        // A float argument (widened to double) is written as the float it was: 0.4, not 0.4000000059604645.
        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = (float)parameterValue == parameterValue ? ((float)parameterValue).ToString(CultureInfo.InvariantCulture) : parameterValue.ToString(CultureInfo.InvariantCulture);
        }
    }
}
