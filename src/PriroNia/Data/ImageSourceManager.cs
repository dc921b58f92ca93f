using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PriroNia.Data
{
    /// <summary>
    /// Loads each picture file once and keeps its ImageSource for later calls.
    /// </summary>
    public class ImageSourceManager
    {
        public static readonly ImageSourceManager Instance = new ImageSourceManager();

        private readonly Dictionary<string, ImageSource> images = new Dictionary<string, ImageSource>();

        /// <summary>
        /// OnLoad reads the whole file at once, so the file is not held open afterwards.
        /// </summary>
        public ImageSource Add(string path)
        {
            ImageSource source;
            if (!images.TryGetValue(path, out source))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(path);
                image.EndInit();
                source = image;
                images[path] = source;
            }
            return source;
        }
    }
}
