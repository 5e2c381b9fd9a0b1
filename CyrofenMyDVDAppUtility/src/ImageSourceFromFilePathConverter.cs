/*
 * Turns a file path from a binding into a bitmap image. The file's bytes are copied into memory
 * first, so the file is closed by the time the converter returns. Only strings naming an existing
 * file are accepted, and converting back is refused.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Globalization;
using System.IO;
namespace Cyrofen.MyDVDApp.Utility
{
    [ValueConversion(typeof(String), typeof(ImageSource))]
    public sealed class ImageSourceFromFilePathConverter : IValueConverter
    {
        #region Interfaces

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource result = null;

            // A null value throws a NullReferenceException here, because GetType is called on it;
            // a non-string throws TypeAccessException.
            if (value.GetType() != typeof(string))
            {
                throw new System.TypeAccessException();
            }

            if (!File.Exists((string)value))
            {
                throw new FileNotFoundException("Image File Not Found!");
            }

            BitmapImage source = new BitmapImage();

            source.BeginInit();

            //Read image data to memory and free file handle
            using (FileStream fileStream = new FileStream((string)value, FileMode.Open, FileAccess.Read))
            {
                // The image keeps a reference to this memory stream through StreamSource, so the
                // stream is not disposed with the file stream.
                MemoryStream memStream = new MemoryStream();

                memStream.SetLength(fileStream.Length);

                // The buffer was sized to the file length on the line above, so the read writes
                // straight into it without another copy.
                fileStream.Read(memStream.GetBuffer(), 0, (int)fileStream.Length);

                memStream.Flush();

                source.StreamSource = memStream;
            }

            // The image now takes its data from the memory stream rather than the file, so the
            // file stream closed above is no longer needed.
            source.EndInit();

            result = source;

            return result;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Interfaces
    }
}
