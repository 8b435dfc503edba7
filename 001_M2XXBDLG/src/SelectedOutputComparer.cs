/*
 * Orders SelectedOutput objects through the non-generic IComparer by passing both to
 * CaseInsensitiveComparer. When exactly one name contains "%QW", the arguments are swapped, which
 * inverts the result. Any null argument gives -1, and other types throw ArgumentException.
 */
using System;
using System.Collections;
using System.Windows.Forms;

class SelectedOutputComparer : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        if(x != null && y != null)
        {
            if(x.GetType() == typeof(SelectedOutput) &&
               y.GetType() == typeof(SelectedOutput))
            {
                SelectedOutput soX = x as SelectedOutput;
                SelectedOutput soY = y as SelectedOutput;
                if(soX.name.Contains("%QW") == false && soY.name.Contains("%QW") == true ||
                   soX.name.Contains("%QW") == true && soY.name.Contains("%QW") == false)
                {
                    return (new CaseInsensitiveComparer()).Compare(y, x);
                }
                else
                {
                    return (new CaseInsensitiveComparer()).Compare(x, y);
                }
            }
            else
            {
                throw new ArgumentException( "object is not a SelectedOutput" );
            }    
        }
        else
        {
            return -1;
        }
    }
}
