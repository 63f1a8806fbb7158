/*
 * Holds one declaration record: its ID, the CustomsDeclaration data, fixed-size key arrays and
 * selected prefecture and occupation keys. Records sort by the declaration's update time.
 */
using RenteVan.Models;
using System;
namespace RenteVan.Mobile.Models
{
    public class DeclarationInfo : IComparable<DeclarationInfo>
    {
        /// <summary>
        /// 手続きID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Ordering comes only from CustomsDeclaration.UpdateTime, so both this record and other
        /// need a non-null CustomsDeclaration before sorting.
        /// </summary>
        public int CompareTo(DeclarationInfo other)
        {
            return CustomsDeclaration.UpdateTime.CompareTo(other.CustomsDeclaration.UpdateTime);
        }

        /// <summary>
        /// 入国申告データ
        /// </summary>
        public CustomsDeclaration CustomsDeclaration { get; set; }

        /// <summary>
        /// This array and the next two each start with eight zeroed slots.
        /// </summary>
        public int[] HSKeys { get; set; } = new int[8];

        public int[] CurrencyKeys { get; set; } = new int[8];

        public int[] CounterWordKeys { get; set; } = new int[8];

        public bool IsNew { get; set; }

        public int PrefectureKey { get; set; }

        public int OccupationKey { get; set; }
    }
}
