/*
 * Binding converter that decodes value's Base64 text into bytes and returns an ImageSource whose
 * stream factory opens a new MemoryStream over them; ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;

namespace GallaNix.BLL.Entity
{
    public class Base64ToImageSource : IValueConverter
    {
        ImageSource? image;
        public object Convert(object value, Type? targetType, object? parameter, CultureInfo? culture)
        {
            byte[] bytes = System.Convert.FromBase64String(value.ToString());
            image = ImageSource.FromStream(() => new MemoryStream(bytes));
            return image;
        }

        public object ConvertBack(object? value, Type? targetType, object? parameter, CultureInfo? culture)
        {
            return value;
        }
    }
}
