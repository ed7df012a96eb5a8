using System;
using System.ComponentModel;
using System.Globalization;
using System.Media;

namespace VD.Core.Settings
{
    /// <summary>
    /// A sound chosen in the settings: the wave file that Create() loads into a player.
    /// Stored in the settings file as its file path.
    /// </summary>
    [TypeConverter(typeof(SoundSettingConverter))]
    public class SoundSetting
    {
        public string Location { get; set; }

        public SoundPlayer Create()
        {
            return new SoundPlayer(Location);
        }
    }

    public class SoundSettingConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string ? new SoundSetting { Location = (string)value } : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return destinationType == typeof(string) && value is SoundSetting ? ((SoundSetting)value).Location : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
