/*
 * Marks settings properties whose stored config values EncryptConfig encrypts.
 */
using System;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Service.Project.Encrypt
{
    [AttributeUsage(AttributeTargets.Property)]
    internal class EncryptionAttribute : Attribute
    {
    }
}
