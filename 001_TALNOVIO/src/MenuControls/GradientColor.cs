using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace MenuControls 
{
  /// <summary>
  /// Two colours and a direction for a gradient fill. The text form is
  /// "StartColor; EndColor; GradientMode", for example "White; 64, 64, 64; Vertical"; ToString
  /// puts it on the second line, under the type name.
  /// </summary>
  [TypeConverter(typeof(GradientColorConverter))]
  public class GradientColor 
  {
    private Color m_startColor;
    private Color m_endColor;
    private LinearGradientMode m_gradientMode;

    public GradientColor(Color startColor, Color endColor, LinearGradientMode gradientMode) 
    {
      m_startColor = startColor;
      m_endColor = endColor;
      m_gradientMode = gradientMode;
    }

    /// <summary>
    /// Parses the text form. A missing part or an unknown colour or mode throws, and the
    /// converter turns that into an ArgumentException.
    /// </summary>
    public GradientColor(string text) 
    {
      string[] parts = text.Split(';');
      if (parts.Length != 3) 
      {
        throw new FormatException("Expected \"StartColor; EndColor; GradientMode\": " + text);
      }

      TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof(Color));
      m_startColor = (Color) colorConverter.ConvertFromString(null, CultureInfo.InvariantCulture, parts[0].Trim());
      m_endColor = (Color) colorConverter.ConvertFromString(null, CultureInfo.InvariantCulture, parts[1].Trim());
      m_gradientMode = (LinearGradientMode) Enum.Parse(typeof(LinearGradientMode), parts[2].Trim(), true);
    }

    public Color StartColor 
    {
      get { return m_startColor; }
    }

    public Color EndColor 
    {
      get { return m_endColor; }
    }

    public LinearGradientMode GradientMode 
    {
      get { return m_gradientMode; }
    }

    public override string ToString() 
    {
      TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof(Color));
      return GetType().Name + "\n" +
        colorConverter.ConvertToString(null, CultureInfo.InvariantCulture, m_startColor) + "; " +
        colorConverter.ConvertToString(null, CultureInfo.InvariantCulture, m_endColor) + "; " +
        m_gradientMode.ToString();
    }
  }
}
