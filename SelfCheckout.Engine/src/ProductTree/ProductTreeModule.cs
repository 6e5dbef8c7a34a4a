/*
 * Registers the product tree services with Autofac, each as a single shared instance. The image
 * cache is exposed under two interfaces that share that one object. Because the item handler is
 * also a singleton, its tree is resolved only once per container.
 */
using Autofac;
using SelfCheckout.Engine.ProductTree.Interfaces;

namespace SelfCheckout.Engine.ProductTree
{
    public class ProductTreeModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<XmlProductTreeRepository>()
                .As<IProductTreeRepository>()
                .SingleInstance();

            builder.RegisterType<WpfProductTreeImageCache>()
                .As<IWpfProductTreeImageCache>()
                .As<IProductTreeImageCacheInvalidator>()
                .SingleInstance();

            builder.RegisterType<ProductTreeSearchHandler>()
                .As<IProductTreeSearchHandler>()
                .SingleInstance();

            builder.RegisterType<ProductTreeItemHandler>()
                .As<IProductTreeItemHandler>()
                .SingleInstance();

            builder.RegisterType<ProductTreeQuantitySelector>()
                .As<IProductTreeQuantitySelector>()
                .SingleInstance();
        }
    }
}
