/*
 * Lets a GradientColor be edited as text in a property grid and written into designer code.
 * Strings are parsed by the GradientColor string constructor. Conversion to InstanceDescriptor
 * tells serialization to call the (Color, Color, LinearGradientMode) constructor with the value's
 * current StartColor, EndColor and GradientMode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace MenuControls 
{
  public class GradientColorConverter : ExpandableObjectConverter 
  {		
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
    {
      if (sourceType == typeof(string)) 
      {
        return true;
      }

      return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) 
    {
      if (value is string) 
      {
        try 
        {
          // Any parsing failure is rethrown as ArgumentException, with the original exception kept
          // as InnerException, so callers see one exception type.
          return new GradientColor((string) value);
        }
        catch(Exception ex) 
        {
          throw new ArgumentException("GradientColorConverter_ConvertFromError", ex);
        }
      }

      return base.ConvertFrom(context, culture, value);
    }


    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
    {
      if (destinationType == typeof(InstanceDescriptor)) 
      {
        return true;
      }

      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
    {
      if (value is GradientColor) 
      {
        GradientColor gradient = (GradientColor) value;
				
        if (destinationType == typeof(InstanceDescriptor)) 
        {
          Type[] types    = new Type[] {  typeof(Color), typeof(Color), typeof(LinearGradientMode) };
          object[] values = new object[]{ gradient.StartColor, gradient.EndColor, gradient.GradientMode };

          // The order of the types must match the order of the values, because the descriptor
          // passes the values by position to this constructor.
          System.Reflection.ConstructorInfo ctor = typeof(GradientColor).GetConstructor(types);

          return new InstanceDescriptor(ctor, values);
        } 
        else if (destinationType == typeof(string)) 
        {
          // Only the second newline-separated line of ToString is returned, so the string form
          // depends on the layout that GradientColor.ToString produces.
          string[] s = gradient.ToString().Split('\n');
          return s[1];
        }
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}      
