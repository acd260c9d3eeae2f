/*
 * Describes a selectable entity with description, handle, photo and type, whose identity rests on
 * Id alone.
 */
using System;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.RichEditor
{
    public class Suggestion
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string Handle { get; set; }
        public Media Photo { get; set; }

        /// <summary>
        /// Every type except Page is shown round.
        /// </summary>
        public bool IsRound => Type != EntityType.Page;

        public EntityType Type { get; set; }

        public Suggestion()
        {
        }

        /// <summary>
        /// Generates a fresh GUID Id, so two suggestions built from the same description and handle
        /// are never equal; the type defaults to User.
        /// </summary>
        public Suggestion(string description, string handle)
        {
            Id = Guid.NewGuid().ToString();
            Description = description;
            Handle = handle;
            Type = EntityType.User;
        }

        /// <summary>
        /// Hashing and equality both use only Id, so a non-null Id is required before use in a set
        /// or as a dictionary key.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Id == (obj as Suggestion)?.Id;
        }
    }
}
