/*
 * Maps User to its table, adds a composite index on account, password and status, and seeds two
 * accounts with the fixed ids 1 and 5.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using FenbeRen.One.Users;

namespace FenbeRen.One.DAL.Users
{
    public class UserEntityConfiguration : IEntityTypeConfiguration<User>
    {
        public void Configure(EntityTypeBuilder<User> builder)
        {
            builder.ToTable("aszero_user");
            builder.HasIndex(e => new { e.Account, e.Password, e.Status });

            // Seed two default users: Admin (id=1) and Operator (id=5)
            var admin = new User
            {
                Id = 1,
                Code = "newbie",
                Account = "Admin",
                Name = "系统管理员",
                Password = "Pyy+5zZhx5Gsn7OEk9pHQnOuJbq=",
                Salt = "ec0d0a12-70ff-4d93-b3e6-307403c99978"
            };

            var op = new User
            {
                Id = 5,
                Code = "johnny",
                Account = "Operator",
                Name = "操作员",
                Password = "Pyy+5zZhx5Gsn7OEk9pHQnOuJbq=",
                Salt = "ec0d0a12-70ff-4d93-b3e6-307403c99978"
            };

            // HasData needs explicit key values. Ids 1 and 5 are the ones the user-claim seed
            // links to, so changing them breaks those links.
            builder.HasData(admin);
            builder.HasData(op);
        }
    }
}
