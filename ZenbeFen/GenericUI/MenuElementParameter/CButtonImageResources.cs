/*
 * Loads a bitmap strip embedded in the executing assembly once, in the static constructor, and
 * exposes it as a shared ImageList of 20x20 button images whose background color is made
 * transparent.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace ZenbeFen.GenericUI.MenuElementParameter {
	public class CButtonImageResources {
		private const string _cstrPathToButtonImageListResources = "ZenbeFen.GenericUI.MenuElementParameter.Resources.Buttons.bmp";
		private const int _ciImageWidth = 20;
		private const int _ciImageHeigth = 20;


		public static readonly ImageList _sButtonImages;

		static CButtonImageResources() {

			// Pixel (0,0) supplies the transparent color, so the strip's top-left corner must show
			// the background.
			_sButtonImages = LoadBitmapStrip(_cstrPathToButtonImageListResources, new Size(_ciImageWidth, _ciImageHeigth), true, new Point(0, 0));
		}

		internal static ImageList ButtonImages {
			get {
				return _sButtonImages;
			}
		}


		protected static ImageList LoadBitmapStrip(string imageName, Size imageSize, bool makeTransparent, Point transparentPixel) {
			ImageList newImagelist = new ImageList();
			// Set before AddStrip, because the strip is cut into slices of this width.
			newImagelist.ImageSize = imageSize;
			Assembly hostAssembly = Assembly.GetExecutingAssembly();
			Stream stream = hostAssembly.GetManifestResourceStream(imageName);

			Bitmap bitmap = new Bitmap(stream);
			if (makeTransparent) {
				Color transparentColor = bitmap.GetPixel(transparentPixel.X, transparentPixel.Y);
				bitmap.MakeTransparent(transparentColor);
			}

			// A 100x20 strip with 20x20 ImageSize yields five images.
			newImagelist.Images.AddStrip(bitmap);
			return newImagelist;
		}

	}
}
