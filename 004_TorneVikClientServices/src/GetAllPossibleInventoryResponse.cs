/*
 * A response object that carries a single Inventory value.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class GetAllPossibleInventoryResponse
    {
        public Inventory Inventory { get; set; }
    }
}
