/*
 * A clickable UI element that plays a sound; GetPathStrId gives the id of its clip path.
 */
public interface IButtonClickSound
{
    short GetPathStrId();
}
