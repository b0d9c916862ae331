/*
 * Rating of an object by id and type; RatePoint is a byte, so 0–255.
 */
namespace GALREVAN.PortalModules.News.Models;

public class RateViewModel
{
    public Guid ObjectId { get; set; }
    public string ObjectType { get; set; }
    public byte RatePoint { get; set; }
}
