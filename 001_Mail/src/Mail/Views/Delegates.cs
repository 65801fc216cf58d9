/*
 * Delegate types that map an object to a color or image, or take a string.
 */
using System.Drawing;

namespace Mail.Views;

public delegate Color ObjectToColor(object renderInfo);
public delegate void StringHandler(string newText);
public delegate Image ObjectToImage(object o);
