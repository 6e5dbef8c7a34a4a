/*
 * Wraps a CustomerDto in a form whose fields read and write the customer's properties by
 * reflection, so edits made through the form change the passed customer object itself. At
 * construction, each public property of the DTO that has a same-named property on the form gets a
 * CustomerField bound to that property name. Per-field visibility and read-only flags come from
 * the additionalData dictionary, under keys formed from the property name plus ".Visible" or
 * ".ReadOnly".
 */
#region using

using System;
using System.Collections.Generic;
using System.Reflection;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Localization;

#endregion

namespace SelfCheckout.Engine.ViewModels
{
    public class CustomerForm
    {
        public class CustomerField
        {
            private readonly CustomerDto customer;
            private readonly string name;
            
            /// <summary>
            /// Defaults to true, so a field is shown unless additionalData holds an explicit
            /// "&lt;name&gt;.Visible" entry; ReadOnly likewise stays false unless
            /// "&lt;name&gt;.ReadOnly" is present.
            /// </summary>
            public bool Visible { get; } = true;

            public CustomerField(string name, CustomerDto customer, Dictionary<string, bool> additionalData)
            {
                this.name = name;
                this.customer = customer;
                if (additionalData.TryGetValue(name + ".Visible", out var vVisible))
                {
                    this.Visible = vVisible;
                }

                if (additionalData.TryGetValue(name + ".ReadOnly", out var vReadOnly))
                {
                    this.ReadOnly = vReadOnly;
                }
            }

            /// <summary>
            /// The property is looked up by name on every access. Returns null when there is no
            /// customer or the DTO has no property of that name. The named property must hold a
            /// string, because the getter casts the value to string.
            /// </summary>
            public string Value
            {
                get
                {
                    if (customer != null)
                    {
                        PropertyInfo prop = customer.GetType().GetProperty(name);
                        if (prop != null)
                        {
                            return (string)prop.GetValue(customer);
                        }
                    }

                    return null;
                }
                // Writes are dropped without error when there is no customer or no matching
                // property, so a failed binding leaves the DTO unchanged.
                set
                {
                    if (customer != null)
                    {
                        PropertyInfo prop = customer.GetType().GetProperty(name);
                        if (prop != null)
                        {
                            prop.SetValue(customer, value);
                        }
                    }
                }
            }

            public bool ReadOnly { get; }
        }

        public CustomerDto Customer { get; }
        public CustomerField Guid { get; set; }
        public CustomerField Name { get; set; }        
        public CustomerField FirstName { get; set; }
        public CustomerField LastName { get; set; }
        public CustomerField EuroNipPrefix { get; set; }
        public CustomerField FiscalNumber { get; set; }
        public CustomerField Street { get; set; }
        public CustomerField PostalCode { get; set; }
        public CustomerField City { get; set; }
        public CustomerField Country { get; set; }

        /// <summary>
        /// When customer is null, every CustomerField property stays null, so bindings must cope
        /// with null fields. Otherwise additionalData must be non-null, since each field calls
        /// TryGetValue on it. Example: a DTO property "City" matches the form's City and gets a
        /// field, while a DTO property with no same-named form property is skipped.
        /// </summary>
        public CustomerForm(CustomerDto customer, Dictionary<string, bool> additionalData)
        {
            this.Customer = customer;
            if (customer != null)
            {
                var props = customer.GetType().GetProperties();
                foreach (var prop in props)
                {
                    var propName = prop.Name;
                    var field = this.GetType().GetProperty(propName);
                    if (field != null)
                    {
                        field.SetValue(this, new CustomerField(propName, customer, additionalData));
                    }
                }
            }
        }

    }
}
