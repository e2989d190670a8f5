/*
 * Stand-in for ABP's DDD domain layer (Volo.Abp.Ddd.Domain) and its EF Core repository base
 * (Volo.Abp.EntityFrameworkCore), which NuGet here does not serve; the repository hands on to EF Core.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey> { public TKey Id { get; set; } }

    public class EntityNotFoundException(Type entityType, object id)
        : Exception($"There is no such an entity. Entity type: {entityType.FullName}, id: {id}");
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate);
        Task<TEntity> GetAsync(TKey id);
        Task<List<TEntity>> GetListAsync();
        Task<IQueryable<TEntity>> GetQueryableAsync();
        Task<TEntity> InsertAsync(TEntity entity);
        Task<TEntity> UpdateAsync(TEntity entity);
        Task DeleteAsync(TKey id);
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public abstract class EfCoreRepository<TDbContext, TEntity, TKey>(TDbContext dbContext)
        : IRepository<TEntity, TKey>, ITransientDependency
        where TDbContext : DbContext
        where TEntity : Entity<TKey>
    {
        private DbSet<TEntity> DbSet => dbContext.Set<TEntity>();

        /// <summary>
        /// Returns the first of several matches, where ABP's FindAsync throws on more than one.
        /// </summary>
        public Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate) => DbSet.FirstOrDefaultAsync(predicate);

        public async Task<TEntity> GetAsync(TKey id) =>
            await DbSet.FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);

        public Task<List<TEntity>> GetListAsync() => DbSet.ToListAsync();

        public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult<IQueryable<TEntity>>(DbSet);

        /// <summary>
        /// Saves at once, as update and delete do; ABP's repository by default leaves saving to the
        /// unit of work unless autoSave is set.
        /// </summary>
        public async Task<TEntity> InsertAsync(TEntity entity)
        {
            DbSet.Add(entity);
            await dbContext.SaveChangesAsync();
            return entity;
        }

        public async Task<TEntity> UpdateAsync(TEntity entity)
        {
            DbSet.Update(entity);
            await dbContext.SaveChangesAsync();
            return entity;
        }

        public async Task DeleteAsync(TKey id)
        {
            if (await DbSet.FindAsync(id) is { } entity)
            {
                DbSet.Remove(entity);
                await dbContext.SaveChangesAsync();
            }
        }
    }
}
