/*
 * Pairs each FluonGenerationMode value with the text of its DescriptionAttribute, so a list of
 * display items can be built once by GetBindingSource and the item for a given mode found again in
 * it by FindMode.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;


namespace Lanralor
{
    public class FluonGenerationModeToDisplay
    {
        public string Description { get; }

        public FluonGenerationMode Mode { get; }

        public FluonGenerationModeToDisplay(string description, FluonGenerationMode mode)
        {
            Description = description;
            Mode = mode;
        }

        /// <summary>
        /// Returns a list of fluon generation modes.
        /// </summary>
        public static IList<FluonGenerationModeToDisplay> GetBindingSource()
        {
            // Enum.GetValues yields the values ordered by their underlying number, so the list
            // follows that order.
            return Enum.GetValues(typeof(FluonGenerationMode)).Cast<FluonGenerationMode>().Select(
                delegate(FluonGenerationMode value)
                {
                    // Looks up the enum field named by the value; every member needs a
                    // DescriptionAttribute, or the next line throws on a null attr.
                    var attr = Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute)) as DescriptionAttribute;

                    return new FluonGenerationModeToDisplay(attr.Description, value);
                }).ToList();
        }

        /// <summary>
        /// Finds the specified mode in the (items) collection.
        /// </summary>
        public static FluonGenerationModeToDisplay FindMode(IList<FluonGenerationModeToDisplay> items, FluonGenerationMode mode)
        {
            // A null list and a mode with no match both give null; with duplicates, the first
            // match wins.
            if (items == null) return null;

            foreach (var item in items)
            {
                if (item.Mode == mode)
                {
                    return item;
                }
            } // foreach

            return null;
        } // end procedure


    } // end of class


} // end of namespace
