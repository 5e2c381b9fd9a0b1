/*
 * The brand art of the windows: splash image, window icon and the pages' brand image, loaded once
 * from the application's Assets (blank placeholder art ships there).
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyrofen.MyDVDApp.Views
{
    public sealed class UECustBrandResource
    {
        private static readonly UECustBrandResource _Instance = new UECustBrandResource();

        public static UECustBrandResource Instance
        {
            get { return _Instance; }
        }

        private ImageSource _SplashImageSource;
        private ImageSource _WindowIconImageSource;
        private ImageSource _brandImageSource;

        public ImageSource SplashImageSource
        {
            get { return _SplashImageSource ?? (_SplashImageSource = LoadImage("splash.png")); }
        }

        public ImageSource WindowIconImageSource
        {
            get { return _WindowIconImageSource ?? (_WindowIconImageSource = LoadImage("appicon.png")); }
        }

        public ImageSource brandImageSource
        {
            get { return _brandImageSource ?? (_brandImageSource = LoadImage("brand.png")); }
        }

        private static ImageSource LoadImage(string fileName)
        {
            return BitmapFrame.Create(new Uri("pack://application:,,,/MyDVDApp;component/Assets/Brand/" + fileName));
        }
    }
}
