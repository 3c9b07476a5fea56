// Picking an image on the device, registered for Lua by Nirvana_ImagePickerWrap as a static library.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public static class ImagePicker
    {
    }
}
