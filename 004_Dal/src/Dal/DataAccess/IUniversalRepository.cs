/*
 * Generic data-access contract in which every operation is typed by an entity class that must
 * carry a Guid Id. Lookups and deletes take expression predicates so they can run as database
 * queries. The contract is disposable so its owner can release what an implementation holds.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Dal.Entities.Interfaces;

namespace Dal.DataAccess
{
    public interface IUniversalRepository : IDisposable
    {
        /// <summary>
        /// Whether this inserts or updates is decided by the entity's Id.
        /// </summary>
        void AddOrUpdate<TEntity>(TEntity entity) where TEntity : class, IBaseEntity;
        List<TEntity> Filter<TEntity>(Expression<Func<TEntity, bool>> condition) where TEntity : class, IBaseEntity;
        TEntity Get<TEntity>(Expression<Func<TEntity, bool>> condition) where TEntity : class, IBaseEntity;
        List<TEntity> GetAll<TEntity>() where TEntity : class, IBaseEntity;
        TEntity GetById<TEntity>(Guid id) where TEntity : class, IBaseEntity;
        void RemoveById<TEntity>(Guid id) where TEntity : class, IBaseEntity;
        void RemoveMany<TEntity>(Expression<Func<TEntity, bool>> condition) where TEntity : class, IBaseEntity;
        void RemoveSingle<TEntity>(Expression<Func<TEntity, bool>> condition) where TEntity : class, IBaseEntity;
    }
}
