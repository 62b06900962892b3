/*
 * Price-list entry with integer price, identifier, name and analysis type, plus two independent
 * flags for being selected and being available today.
 */
using System;
using Dal.Enums;

namespace Contracts.DataContracts
{
    public sealed class PriceListTodayItemDto
    {
        public int Price { get; set; }

        public Guid Id { get; set; }

        public bool IsSelectedToday { get; set; }

        public bool IsAvailableToday { get; set; }

        public string Name { get; set; }

        public AnalysisType Type { get; set; }
    }
}
