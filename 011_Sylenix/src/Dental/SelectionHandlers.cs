/*
 * Event delegate types; ScrewChannel passes itself as sender and the added or removed plane or
 * corner.
 */
namespace Sylenix.Dental
{
    public delegate void ObjectAddedHandler(object pSender, object pObj);

    public delegate void ObjectRemovedHandler(object pSender, object pObj);

    public delegate void ClearedHandler(object pSender);

    public delegate void MessagesChangedHandler(object pSender);
}
