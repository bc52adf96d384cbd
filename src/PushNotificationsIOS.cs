/*
 * Declares a subclass of Pushwoosh that adds no members of its own.
 */
using SampleClassLibrary;
public class PushNotificationsIOS : Pushwoosh
{

}
