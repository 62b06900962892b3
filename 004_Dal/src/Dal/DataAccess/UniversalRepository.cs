/*
 * Implements the generic repository over one EfContext, which each instance creates and disposes.
 * Every method reaches its table through GetEntityDbSet. Reads return materialized lists or single
 * rows. Any change a write method makes is saved before it returns, so each call is its own unit
 * of work and nothing stays pending between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Dal.Entities.Interfaces;

namespace Dal.DataAccess
{
    public sealed class UniversalRepository : IUniversalRepository
    {
        public void Dispose()
        {
            context.Dispose();
        }

        /// <summary>
        /// The context is created with the repository and shared by all its calls, so entities read
        /// by one call stay tracked for the next; Context exposes this same instance.
        /// </summary>
        private readonly EfContext context = new EfContext();
        public EfContext Context
        {
            get
            {
                return context;
            }
        }

        public void AddOrUpdate<TEntity>(TEntity entity)
            where TEntity : class, IBaseEntity
        {
            var set = GetEntityDbSet<TEntity>();
            // SingleOrDefault throws if two rows share the Id and yields null when none does, and
            // null selects the insert branch.
            var entityInDb = set.SingleOrDefault(x => x.Id == entity.Id);
            if (entityInDb != null)
            {
                // Copies the passed object's scalar values onto the tracked row; navigation
                // properties are not copied.
                context.Entry(entityInDb).CurrentValues.SetValues(entity);
                context.SaveChanges();
            }
            else
            {
                set.Add(entity);
                context.SaveChanges();
            }
        }

        public List<TEntity> Filter<TEntity>(Expression<Func<TEntity, bool>> condition)
            where TEntity : class, IBaseEntity
        {
            return GetEntityDbSet<TEntity>().Where(condition).ToList();
        }

        public TEntity Get<TEntity>(Expression<Func<TEntity, bool>> condition)
            where TEntity : class, IBaseEntity
        {
            // Returns null when nothing matches and throws when more than one row matches, so the
            // condition must select at most one row.
            return GetEntityDbSet<TEntity>().SingleOrDefault(condition);
        }

        public List<TEntity> GetAll<TEntity>()
            where TEntity : class, IBaseEntity
        {
            return GetEntityDbSet<TEntity>().ToList();
        }

        public TEntity GetById<TEntity>(Guid id)
            where TEntity : class, IBaseEntity
        {
            return GetEntityDbSet<TEntity>().SingleOrDefault(x => x.Id == id);
        }

        public void RemoveById<TEntity>(Guid id) where TEntity : class, IBaseEntity
        {
            var set = GetEntityDbSet<TEntity>();
            var removeEntity = set.SingleOrDefault(x => x.Id == id);
            if (removeEntity != null)
            {
                set.Remove(removeEntity);
                context.SaveChanges();
            }
        }

        public void RemoveMany<TEntity>(Expression<Func<TEntity, bool>> condition) where TEntity : class, IBaseEntity
        {
            var set = GetEntityDbSet<TEntity>();
            // Each match is marked deleted, and the single SaveChanges below removes them
            // together; with no match it saves nothing.
            foreach (var entity in set.Where(condition))
            {
                set.Remove(entity);
            }
            context.SaveChanges();
        }

        public void RemoveSingle<TEntity>(Expression<Func<TEntity, bool>> condition) where TEntity : class, IBaseEntity
        {
            var set = GetEntityDbSet<TEntity>();
            var entity = set.SingleOrDefault(condition);
            if (entity != null)
            {
                set.Remove(entity);
                context.SaveChanges();
            }
        }

        private DbSet<TEntity> GetEntityDbSet<TEntity>() where TEntity : class, IBaseEntity
        {
            return context.Set<TEntity>();
        }
    }
}
