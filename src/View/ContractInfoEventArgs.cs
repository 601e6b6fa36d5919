/*
 * Event argument that carries one package to handlers through a read-only field.
 */
using System;
using Parley.View;

namespace Parley.View
{
    class ContractInfoEventArgs :EventArgs
    {
        public readonly Parley.Model.Package package;
        public ContractInfoEventArgs(Parley.Model.Package pack)
        {
            package = pack;
        }
    }
}
