/*
 * The generic half of MainWindow's delete handling: removes one feature set from its typed
 * Project list and tells DeleteFeatures(Features) where it was.
 */
using System.Collections.Generic;
using DrariMex.GalmeLio.KMLCreator;

namespace GalmeLioConverter
{
    public partial class MainWindow
    {
        /// <summary>
        /// Removes the feature set from the list and returns the index it had, or -1 when the
        /// list does not hold it.
        /// </summary>
        private int DeleteFeatures<T>(List<T> list, Features features) where T : Features
        {
            int position = list.IndexOf((T)features);
            if (position > -1)
            {
                list.RemoveAt(position);
            }
            return position;
        }
    }
}
