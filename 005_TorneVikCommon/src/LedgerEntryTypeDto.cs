/*
 * Carries a ledger entry type through protobuf serialization as three numbered fields, and
 * converts implicitly to and from LedgerEntryType, turning null into null both ways.
 */
using System;
using ProtoBuf;

namespace TorneVik.Common
{
  [ProtoContract]
  public class LedgerEntryTypeDto
  {
    [ProtoMember(1)]
    public String InternalValue { get; set; }
    [ProtoMember(2)]
    public String TitanTransactionType { get; set; }
    [ProtoMember(3)]
    public Int32? LegacyValue { get; set; }

    public LedgerEntryTypeDto()
    {
    }

    public static implicit operator LedgerEntryType(LedgerEntryTypeDto value)
    {
      if (value == null)
        return null;
      // Values are passed by position, so their order must match the LedgerEntryType constructor's
      // parameters.
      return new LedgerEntryType(value.InternalValue, value.TitanTransactionType, value.LegacyValue);
    }

    public static implicit operator LedgerEntryTypeDto(LedgerEntryType value)
    {
      if (value == null)
        return null;
      return new LedgerEntryTypeDto()
      {
        InternalValue = value.InternalValue,
        TitanTransactionType = value.TitanTransactionType,
        LegacyValue = value.LegacyValue
      };
    }
  }
}
